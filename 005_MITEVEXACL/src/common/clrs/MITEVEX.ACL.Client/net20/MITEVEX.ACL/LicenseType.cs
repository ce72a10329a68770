/*
 * Licence levels in ascending order, matching the manager's byte values.
 */
namespace MITEVEX.ACL
{
	public enum LicenseType
	{
		Operator,
		Retailer,
		Manufacturer
	}
}
