// Stand-in for the billing service (not the service).
public enum IAPProductType {
	NonConsumable
}
