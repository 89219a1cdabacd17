/*
 * One row of the shop: the packs an in-app item holds (scenario2_3_4 holds packs 2, 3 and 4),
 * named as ProductScenarioInformations names them, and the item's price. A click buys it.
 */
using System.Linq;
using UnityEngine;

public class StoreBox : MonoBehaviour
{
	public UILabel LblTitle;
	public UILabel LblPrice;

	private StoreItem item;

	public void LoadItem(string itemId)
	{
		ProductInformation[] products = ProductScenarioInformations.getProductInformations();
		LblTitle.text = string.Join(" + ", itemId.Substring("scenario".Length).Split('_').Select(p => products[int.Parse(p)].title).ToArray());
		StoreManager.instance.LoadItem(itemId, loaded =>
		{
			item = loaded;
			LblPrice.text = item.FormattedPrice;
		});
	}

	public void ItemClick()
	{
		if (item != null)
			StoreManager.instance.Purchase(item);
	}
}
