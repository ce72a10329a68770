/*
 * Declares one method per licence level for a panel to implement.
 */
namespace MITEVEX.ACL
{
	public interface ILicensedPanel
	{
		void SetOperator();

		void SetRetailer();

		void SetManufacturer();
	}
}
