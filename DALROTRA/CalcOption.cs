/*
 * Enum of thirteen calculation option names, numbered zero through twelve by default.
 */
namespace DALROTRA
{
    public enum CalcOption
    {
        BUILDING, LINE_SOURCE, POINT_SOURCE, RECEPTOR, OUTPUT_LIST,
        RANDOM, MIN_ITERATION, MAX_ITERATION, TRUNCATIONERROR,
        ST_METEOROLOGY, ST_RESULT, LT_METEOROLOGY, LT_RESULT
    }
}
