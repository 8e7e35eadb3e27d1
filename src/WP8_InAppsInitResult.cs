/*
 * Result of in-app purchase setup: it counts as success only for status code zero, and the
 * products are read on each access from WP8InAppPurchasesManager.Instance.
 */
using System.Collections.Generic;

public class WP8_InAppsInitResult : WP8_Result {
	public WP8_InAppsInitResult (int statusCode) : base (statusCode == 0) { }
	
	[System.ObsoleteAttribute("This property is deprecated. Use 'Products' property instead")]
	public 	List<WP8ProductTemplate> products { get{return Products;} }
	public List<WP8ProductTemplate> Products {get{return WP8InAppPurchasesManager.Instance.Products;}}
}
