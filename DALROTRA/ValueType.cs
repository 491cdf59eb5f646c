/*
 * Five value kind names; inside DALROTRA this enum hides System.ValueType, which must then be
 * written in full.
 */
using System;

namespace DALROTRA
{
    public enum ValueType
    {
        INT16, INT32, INT64, FLOAT, DOUBLE
    }
}
