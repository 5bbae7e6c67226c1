// Stand-in for Prime31's Google billing GoogleSkuInfo (global namespace, as the game names it), written for this project: one product of the store catalogue.
public class GoogleSkuInfo
{
	public string productId;
	public string price;
}
