/*
 * Eight map element kinds, numbered by default from MapScale at 0 to ResultView at 7.
 */
namespace DALROTRA
{
    ///地図の種類
    public enum MapType
    {
        MapScale,
        MapOriginArea,          //地図原点エリア
        Building,
        Boundary,
        LineSource,
        PointSource,
        Receptor,
        ResultView
    }
}
