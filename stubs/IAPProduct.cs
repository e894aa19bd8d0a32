// Stand-in for the billing service (not the service): a product in the store.
public class IAPProduct {
	public string Id;
	public IAPProductType Type;

	public IAPProduct(string id, IAPProductType type) {
		Id = id;
		Type = type;
	}
}
