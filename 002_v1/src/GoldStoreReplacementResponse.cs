using System;
using System.Collections.Generic;
using UnityEngine;
using v2;

public class GoldStoreReplacementResponse : GameParametersResponse
{
	public GoldStoreReplacementResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
		List<ProductReplaceData> list = new List<ProductReplaceData>();
		// The lists are comma-separated and matched by position, e.g. "a,b" with "x,y" pairs a
		// with x and b with y.
		string[] array = parameters["productIDList"].ToString().Split(new char[]
		{
			','
		});
		string[] array2 = parameters["oldProductIDList"].ToString().Split(new char[]
		{
			','
		});
		string[] array3 = null;
		if (parameters.ContainsKey("urlList"))
		{
			array3 = parameters["urlList"].ToString().Split(new char[]
			{
				','
			});
		}
		// The loop follows productIDList; a shorter oldProductIDList or urlList throws out of
		// range.
		for (int i = 0; i < array.Length; i++)
		{
			// A literal "null" entry skips that position in either list; a "null" url only leaves
			// the url unset.
			if (array[i] != "null" && array2[i] != "null")
			{
				ProductReplaceData productReplaceData = new ProductReplaceData();
				productReplaceData.productID = array[i];
				productReplaceData.oldProductID = array2[i];
				if (array3 != null && array3[i] != "null")
				{
					productReplaceData.url = array3[i];
				}
				GoldStoreManager.Instance.AddProductReplacement(productReplaceData);
			}
		}
	}
}
