/*
 * Bundles an ID, a numeric type and a name into one value, all three set by its constructor.
 */
using DALROTRA.Resources;
using System;

namespace DALROTRA
{
    internal struct ReceptorInfo
    {
        public int ID;
        public int Type;
        public string Name;

        public ReceptorInfo(int id, int type, string name)
        {
            this.ID = id;
            this.Type = type;
            this.Name = name;
        }
    }
}
