/*
 * Twenty-six table names from PROJECT to CHEMICAL_SUBSTANCE, numbered by declaration order, so
 * inserting or reordering members shifts every later value.
 */
namespace DALROTRA
{
    public enum TableName
    {
        PROJECT, BUILDING, BOUNDARY, BUILDING_COORDINATES,
        LINE_SOURCE, LS_COORDINATES, LS_DETAIL,
        POINT_SOURCE, PS_DETAIL, PARTICLE_INFO,
        RECEPTOR, RECEPTOR_COORDINATES, SIMULATION, S_PARAMETER,
        RESULT, RESULT_DATA, RESULT_FILE,
        RUNNING_PATTERN, RUNNING_RATE, HOLIDAY,
        LT_METEOROLOGY, LTM_DATA, LTM_CLASS,
        ST_METEOROLOGY, STM_DATA,
        CHEMICAL_SUBSTANCE
    }
}
