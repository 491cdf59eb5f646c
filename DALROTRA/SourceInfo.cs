/*
 * Bundles an ID, a numeric type and a name into one value, all assigned through its constructor.
 */
using DALROTRA.Resources;
using System;

namespace DALROTRA
{
    internal struct SourceInfo
    {
        public int ID;
        public int Type;
        public string Name;
        public SourceInfo(int id, int type, string name)
        {
            this.ID = id;
            this.Type = type;
            this.Name = name;
        }
    }
}
