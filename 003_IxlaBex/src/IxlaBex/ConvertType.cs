namespace IxlaBex
{
    /// <summary>
    /// Wire sizes in bytes of the primitive types SerializedObject writes and reads.
    /// </summary>
    public static class ConvertType
    {
        public const int BOOL_SIZE = 1;
        public const int CHAR_SIZE = 2;
        public const int U_CHAR_SIZE = 1;
        public const int SHORT_SIZE = 2;
        public const int U_SHORT_SIZE = 2;
        public const int INT_SIZE = 4;
        public const int U_INT_SIZE = 4;
        public const int LONG_SIZE = 8;
        public const int U_LONG_SIZE = 8;
        public const int FLOAT_SIZE = 4;
        public const int DOUBLE_SIZE = 8;
    }
}
