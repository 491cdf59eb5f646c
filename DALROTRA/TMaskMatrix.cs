/*
 * Wraps a jagged byte array whose rows may differ in length and start null.
 */
namespace DALROTRA
{
    struct TMaskMatrix
    {
        public byte[][] element;
    }
}
