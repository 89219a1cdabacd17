/// <summary>
/// A product's ID, scenario index, title and whether it was purchased.
/// </summary>
public struct ProductInformation
{
	public int ProductID;
	public int scenarioIndex;
	public string title;
	public bool purchased;
}
