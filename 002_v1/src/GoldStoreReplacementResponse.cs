/*
 * Reads parallel comma-separated lists of new and old product IDs, plus optional URLs. It
 * registers one replacement with the gold store manager for each position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using v2;

public class GoldStoreReplacementResponse : GameParametersResponse
{
	public GoldStoreReplacementResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
		List<ProductReplaceData> list = new List<ProductReplaceData>();
		string[] productIds = parameters["productIDList"].ToString().Split(new char[]
		{
			','
		});
		string[] oldProductIds = parameters["oldProductIDList"].ToString().Split(new char[]
		{
			','
		});
		string[] urls = null;
		if (parameters.ContainsKey("urlList"))
		{
			urls = parameters["urlList"].ToString().Split(new char[]
			{
				','
			});
		}
		// Entries are matched by index, so the i-th new ID pairs with the i-th old ID and URL. A
		// position whose new or old ID is the literal text "null" is skipped, and a "null" URL
		// leaves the URL unset. For example, "a,null" with "x,y" registers only a replacing x.
		for (int i = 0; i < productIds.Length; i++)
		{
			if (productIds[i] != "null" && oldProductIds[i] != "null")
			{
				ProductReplaceData productReplaceData = new ProductReplaceData();
				productReplaceData.productID = productIds[i];
				productReplaceData.oldProductID = oldProductIds[i];
				if (urls != null && urls[i] != "null")
				{
					productReplaceData.url = urls[i];
				}
				GoldStoreManager.Instance.AddProductReplacement(productReplaceData);
			}
		}
	}
}
