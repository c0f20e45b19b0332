/// <summary>
/// Two-value mode in which REQUIRE_LISTENER is bit 0 and DONT_REQUIRE_LISTENER is zero.
/// </summary>
public enum MessengerMode
{
    DONT_REQUIRE_LISTENER = 0,
    REQUIRE_LISTENER = 1 << 0
}
