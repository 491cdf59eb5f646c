/*
 * Value struct grouping format codes, a repeat count, a source code and two file-name arrays.
 */
namespace DALROTRA
{
    public struct LongTermMeteorology_Station
    {
        public int[] intFormat;
        public int intRepeat;
        public int intSource;
        public string[] strFile;
        public string[] strNIESFile;
    }
}
