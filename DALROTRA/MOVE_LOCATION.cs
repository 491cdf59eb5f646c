/*
 * Internal two-member enum, INNER and BORDER, visible only within this assembly.
 */
using systemio = System.IO;
using DALROTRA;

namespace DALROTRA
{
    internal enum MOVE_LOCATION
    {
        INNER, BORDER
    }
}
