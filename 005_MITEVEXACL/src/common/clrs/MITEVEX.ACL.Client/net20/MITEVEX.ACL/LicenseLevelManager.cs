/*
 * Keeps one shared licence level for the process and raises it when a licence string verifies as
 * an RSA signature over this machine's app code. Init stores the system info and software code and
 * drops the level to operator before trying the licence, so Init must run before the app code
 * includes the system id. ChangeLicense tries the retailer key, then the manufacturer key, and
 * leaves the level unchanged when neither verifies. The app code is the SHA-256 hex of the system
 * id, base code and software code joined in that order.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace MITEVEX.ACL
{
	public class LicenseLevelManager
	{
		public static readonly string DefaultBaseCode = "<default-base-code>";

		private static LicenseLevelManager instance = null;

		/// <summary>
		/// Base code mixed into the app code; only the constructor sets it, from DefaultBaseCode.
		/// </summary>
		private string dumb;

		private string swCode;

		/// <summary>
		/// Cleared by Init and by each successful licence change.
		/// </summary>
		private string communicationCRC;

		private byte level;

		//The level assigned when the manager is initialised.
		private readonly byte OP = 0;

		//The level assigned to anyone who has entered a Retailer code
		private readonly byte RE = 1;

		//The level assigned to anyone who has entered a Manufacturer code
		private readonly byte MF = 2;

		private ISystemInfo sysInfo;

		private bool erp;

		private string _k0fw;

		private string _k2fw;

		private string _k6fw;

		private LicenseLevelManager()
		{
			dumb = DefaultBaseCode;
			communicationCRC = "";
			swCode = "";
			level = 0;
			erp = true;
		}

		public static LicenseLevelManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LicenseLevelManager();
				}
				return instance;
			}
		}

		public string AppCode => GetAppCodeSHA256(ComputeAppCode());

		/// <summary>
		/// A plain cast, so levels 0, 1 and 2 map to Operator, Retailer and Manufacturer.
		/// </summary>
		public LicenseType License => (LicenseType)level;

		public string CommunicationCRC => communicationCRC;

		public byte Level => level;

		public string Dumb => dumb;

		public bool ERP
		{
			get
			{
				return erp;
			}
			set
			{
				erp = value;
			}
		}

		public string FirmwareToken0
		{
			get
			{
				return _k0fw;
			}
			set
			{
				_k0fw = value;
			}
		}

		public string FirmwareToken2
		{
			get
			{
				return _k2fw;
			}
			set
			{
				_k2fw = value;
			}
		}

		public string FirmwareToken6
		{
			get
			{
				return _k6fw;
			}
			set
			{
				_k6fw = value;
			}
		}

		/// <summary>
		/// Relies on the enum's declaration order to include Manufacturer.
		/// </summary>
		public bool IsRetailerOrMore => License >= LicenseType.Retailer;

		public bool Init(ISystemInfo info, string license, string swcode)
		{
			sysInfo = info;
			swCode = swcode;
			communicationCRC = "";
			level = OP;
			// A failed licence here leaves the level at operator.
			return ChangeLicense(license);
		}

		public bool ChangeLicense(string newLicense)
		{
			try
			{
                if (String.IsNullOrEmpty(newLicense))
                { return false; }
				// The first key that verifies wins, so a retailer-signed licence never reaches the
				// manufacturer check.
				if (check(Loader.RetailerPublicKey, newLicense))
				{
					level = RE;
					communicationCRC = "";
					return true;
				}

				if (check(Loader.ManufacturerPublicKey, newLicense))
				{
					communicationCRC = "";
					level = MF;
					return true;
				}
			}
			catch
			{

			}

			return false;
		}

		private string ComputeAppCode()
		{
			// string.Concat treats a null system id as empty.
			return string.Concat("", sysInfo?.GetSystemId(), dumb, swCode);
		}

		private string GetAppCodeSHA256(string str)
		{
			using (SHA256Managed sHA256Managed = new SHA256Managed())
			{
				byte[] hash = sHA256Managed.ComputeHash(Encoding.ASCII.GetBytes(str));
				// A 32-byte hash becomes 64 uppercase hex characters.
				return BitConverter.ToString(hash).Replace("-", "");
			}
		}

		private bool check(string pubKey, string license)
		{
			bool result = false;
			using (RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider())
			{
				try
				{
                    byte[] appCodeBytes = new UTF8Encoding().GetBytes(this.AppCode);
                    byte[] license_bytes = Convert.FromBase64String(license);
					rSACryptoServiceProvider.FromXmlString(pubKey);

					SHA256Managed sha = new SHA256Managed();
					sha.ComputeHash(license_bytes);

					string signedData = "1.2.6.1.4.1.9999.1.1.1.1";

					// Checks the Base64-decoded licence as a signature over the UTF-8 bytes of the
					// current app code.
					result = rSACryptoServiceProvider.VerifyData(appCodeBytes, CryptoConfig.MapNameToOID(signedData), license_bytes);
				}
				catch
				{

				}
				finally
				{
					rSACryptoServiceProvider.PersistKeyInCsp = false;
				}
			}

			// Bad Base64, bad key XML or any other exception leaves the result false.
			return result;
		}
	}
}
