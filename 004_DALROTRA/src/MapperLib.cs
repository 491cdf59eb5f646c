// 地図処理ライブラリの名前空間（ResultControl が using で参照する。使われるクラスは無い）
namespace MapperLib
{
}
