// Stand-in for Prime31's GoogleSkuInfo: a product's store listing (only passed along here).
public class GoogleSkuInfo
{
}
