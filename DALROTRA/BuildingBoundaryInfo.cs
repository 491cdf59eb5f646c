/*
 * Holds an ID, a numeric type and a name together as one value, set through its three-argument
 * constructor.
 */
using DALROTRA.Resources;
using System;

namespace DALROTRA
{
    internal struct BuildingBoundaryInfo
    {
        public int ID;
        public int Type;
        public string Name;

        public BuildingBoundaryInfo(int id, int type, string name)
        {
            this.ID = id;
            this.Type = type;
            this.Name = name;
        }
    }
}
