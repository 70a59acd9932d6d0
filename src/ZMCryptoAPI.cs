/*
 * Wraps Win32 CryptoAPI certificate-store calls to find a certificate by search string, SHA-1 hash
 * or enhanced key usage, to list a store's certificates or their issuer names, and to pull one
 * attribute out of a distinguished-name string. Each store method opens a system store by name,
 * either the current user's through CertOpenSystemStore or, when isLocalMachine is true, the
 * machine's through CertOpenStore. It then searches or enumerates and wraps a found context in an
 * X509Certificate. In finally it frees any context still held and closes the store. Exceptions are
 * rethrown unchanged, and a missing store or no match yields null or an empty collection.
 */
using System;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace CyreZo
{
	public class ZMCryptoAPI
	{
		/// <summary>
		/// Location flag for CertOpenStore that selects the user's stores; the current-user paths
		/// below open stores through CertOpenSystemStore instead.
		/// </summary>
		private const uint CERT_SYSTEM_STORE_CURRENT_USER = 0x00010000;
		/// <summary>
		/// Passed with CERT_STORE_PROV_SYSTEM whenever isLocalMachine is true, so the named store
		/// is opened from the machine-wide location.
		/// </summary>
		private const uint CERT_SYSTEM_STORE_LOCAL_MACHINE = 0x00020000;
		/// <summary>
		/// Provider selector for CertOpenStore; each call casts it to IntPtr because that argument
		/// is pointer-sized.
		/// </summary>
		private const int CERT_STORE_PROV_SYSTEM = 10;

		#region "Helper Methods"

		/// <summary>
		/// Returns the value after the requested tag, up to the next comma or the end of the
		/// string, or "" when the tag is absent or enPart has no case. For "CN=Test, O=Org, C=US",
		/// CommonName finds the tag at 0 and a comma at 7, giving Substring(3, 4) = "Test".
		/// CountryName finds "C=" at 16 and no later comma, giving Substring(18) = "US". A null
		/// strDNSource throws on the first IndexOf.
		/// </summary>
		public static string getDNPart(string strDNSource, DNPart enPart)
		{
			int intIndex, intEndIndex;
			string strReturn = "";

			switch (enPart)
			{
				case DNPart.CountryName:
					// IndexOf takes the first place the tag text appears anywhere in the string,
					// not only at the start of a component.
					intIndex = strDNSource.IndexOf("C=");
					if (intIndex >= 0)
					{
						// The comma search starts at the tag itself, so a result of -1 means no
						// comma follows and the value runs to the end of the string.
						intEndIndex = strDNSource.IndexOf(",", intIndex);
						if (intEndIndex >= (intIndex + 2))
							strReturn = strDNSource.Substring(intIndex + 2, intEndIndex - (intIndex + 2));
						else
							strReturn = strDNSource.Substring(intIndex + 2);
					}
					break;
				case DNPart.CommonName:
					intIndex = strDNSource.IndexOf("CN=");
					if (intIndex >= 0)
					{
						intEndIndex = strDNSource.IndexOf(",", intIndex);
						if (intEndIndex >= (intIndex + 3))
							strReturn = strDNSource.Substring(intIndex + 3, intEndIndex - (intIndex + 3));
						else
							strReturn = strDNSource.Substring(intIndex + 3);
					}
					break;
				case DNPart.Email:
					intIndex = strDNSource.IndexOf("E=");
					if (intIndex >= 0)
					{
						intEndIndex = strDNSource.IndexOf(",", intIndex);
						if (intEndIndex >= (intIndex + 2))
							strReturn = strDNSource.Substring(intIndex + 2, intEndIndex - (intIndex + 2));
						else
							strReturn = strDNSource.Substring(intIndex + 2);
					}
					break;
				case DNPart.LocalityName:
					intIndex = strDNSource.IndexOf("L=");
					if (intIndex >= 0)
					{
						intEndIndex = strDNSource.IndexOf(",", intIndex);
						if (intEndIndex >= (intIndex + 2))
							strReturn = strDNSource.Substring(intIndex + 2, intEndIndex - (intIndex + 2));
						else
							strReturn = strDNSource.Substring(intIndex + 2);
					}
					break;
				case DNPart.Organization:
					intIndex = strDNSource.IndexOf("O=");
					if (intIndex >= 0)
					{
						intEndIndex = strDNSource.IndexOf(",", intIndex);
						if (intEndIndex >= (intIndex + 2))
							strReturn = strDNSource.Substring(intIndex + 2, intEndIndex - (intIndex + 2));
						else
							strReturn = strDNSource.Substring(intIndex + 2);
					}
					break;
				case DNPart.OrganizationUnitName:
					intIndex = strDNSource.IndexOf("OU=");
					if (intIndex >= 0)
					{
						intEndIndex = strDNSource.IndexOf(",", intIndex);
						if (intEndIndex >= (intIndex + 3))
							strReturn = strDNSource.Substring(intIndex + 3, intEndIndex - (intIndex + 3));
						else
							strReturn = strDNSource.Substring(intIndex + 3);
					}
					break;
				case DNPart.StateProvinceName:
					intIndex = strDNSource.IndexOf("ST=");
					if (intIndex >= 0)
					{
						intEndIndex = strDNSource.IndexOf(",", intIndex);
						if (intEndIndex >= (intIndex + 3))
							strReturn = strDNSource.Substring(intIndex + 3, intEndIndex - (intIndex + 3));
						else
							strReturn = strDNSource.Substring(intIndex + 3);
					}
					break;
				case DNPart.State:
					intIndex = strDNSource.IndexOf("S=");
					if (intIndex >= 0)
					{
						intEndIndex = strDNSource.IndexOf(",", intIndex);
						if (intEndIndex >= (intIndex + 2))
							strReturn = strDNSource.Substring(intIndex + 2, intEndIndex - (intIndex + 2));
						else
							strReturn = strDNSource.Substring(intIndex + 2);
					}
					break;
				case DNPart.StreetName:
					// This tag is seven characters long, so the value starts seven characters
					// after the match.
					intIndex = strDNSource.IndexOf("STREET=");
					if (intIndex >= 0)
					{
						intEndIndex = strDNSource.IndexOf(",", intIndex);
						if (intEndIndex >= (intIndex + 7))
							strReturn = strDNSource.Substring(intIndex + 7, intEndIndex - (intIndex + 7));
						else
							strReturn = strDNSource.Substring(intIndex + 7);
					}
					break;

			}

			// Backslashes and double quotes are removed from the value, so O="Org" yields Org.
			return strReturn.Replace("\\", "").Replace("\"", "");
		}

		#endregion

		#region "Certificates-related Methods"

		/// <summary>
		/// Searches the current user's named store and returns the first certificate matching
		/// strSearchString under intFindType, or null.
		/// </summary>
		public static X509Certificate FindInCertificates(string strSearchString, string strStoreName, uint uintEncoding, int intFindType)
		{
			IntPtr hStore = IntPtr.Zero;
			IntPtr hCert = IntPtr.Zero;
			X509Certificate retCert = null;

			try
			{
				hStore = Win32CryptoAPI.CertOpenSystemStore(IntPtr.Zero, strStoreName);
				if (hStore != IntPtr.Zero)
				{
					// The search string is copied to unmanaged memory as UTF-16 and passed as the
					// find parameter, which CryptoAPI reads according to intFindType.
					IntPtr pb = Marshal.StringToHGlobalUni(strSearchString);
					// Flags 0 and a zero previous context start the search at the store's first
					// certificate, so only the first match is returned.
					hCert = Win32CryptoAPI.CertFindCertificateInStore(hStore, uintEncoding, 0, intFindType, pb, IntPtr.Zero);
					if (hCert != IntPtr.Zero)
						retCert = new X509Certificate(hCert);
				}
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				// The found context is released before its store is closed.
				if (hCert != IntPtr.Zero)
					Win32CryptoAPI.CertFreeCertificateContext(hCert);
				if (hStore != IntPtr.Zero)
					Win32CryptoAPI.CertCloseStore(hStore, 0);
			}

			return retCert;
		}

		/// <summary>
		/// Same search as the overload above, except that isLocalMachine chooses the machine's
		/// store over the user's.
		/// </summary>
		public static X509Certificate FindInCertificates(string strSearchString, string strStoreName, uint uintEncoding, int intFindType, bool isLocalMachine)
		{
			IntPtr hStore = IntPtr.Zero;
			IntPtr hCert = IntPtr.Zero;
			X509Certificate retCert = null;

			try
			{
				if (isLocalMachine)
					hStore = Win32CryptoAPI.CertOpenStore((IntPtr)CERT_STORE_PROV_SYSTEM, 0, IntPtr.Zero, CERT_SYSTEM_STORE_LOCAL_MACHINE, strStoreName);
				else
					hStore = Win32CryptoAPI.CertOpenSystemStore(IntPtr.Zero, strStoreName);

				if (hStore != IntPtr.Zero)
				{
					IntPtr pb = Marshal.StringToHGlobalUni(strSearchString);
					hCert = Win32CryptoAPI.CertFindCertificateInStore(hStore, uintEncoding, 0, intFindType, pb, IntPtr.Zero);
					if (hCert != IntPtr.Zero)
						retCert = new X509Certificate(hCert);
				}
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (hCert != IntPtr.Zero)
					Win32CryptoAPI.CertFreeCertificateContext(hCert);
				if (hStore != IntPtr.Zero)
					Win32CryptoAPI.CertCloseStore(hStore, 0);
			}

			return retCert;
		}

		/// <summary>
		/// Looks up a certificate in the current user's named store by the SHA-1 hash in arrHash
		/// and returns it, or null.
		/// </summary>
		public static X509Certificate FindInCertificatesHash(byte[] arrHash, string strStoreName, uint uintEncoding)
		{
			IntPtr hStore = IntPtr.Zero;
			IntPtr hCert = IntPtr.Zero;
			IntPtr pb = IntPtr.Zero;
			X509Certificate retCert = null;

			try
			{
				// The blob holds a length and a pointer to unmanaged bytes, which is the layout
				// the hash find type expects.
				CRYPTOAPI_BLOB BinHash;

				BinHash.Bytes = IntPtr.Zero;
				BinHash.Length = arrHash.Length;
				// A copy of the hash is placed in unmanaged memory so the native search can read
				// it through the blob's pointer.
				BinHash.Bytes = Marshal.AllocHGlobal(arrHash.Length);

				Marshal.Copy(arrHash, 0, BinHash.Bytes, arrHash.Length);

				// The blob itself is marshalled into its own buffer, and pb is the pointer handed
				// to the find call.
				pb = Marshal.AllocHGlobal(Marshal.SizeOf(BinHash));
				Marshal.StructureToPtr(BinHash, pb, true);

				hStore = Win32CryptoAPI.CertOpenSystemStore(IntPtr.Zero, strStoreName);
				if (hStore != IntPtr.Zero)
				{
					// The SHA-1 hash find type makes pb be read as a CRYPTOAPI_BLOB
					// holding the hash bytes.
					hCert = Win32CryptoAPI.CertFindCertificateInStore(hStore, uintEncoding, 0, CertCompare.INT_CERT_FIND_SHA1_HASH, pb, IntPtr.Zero);
					if (hCert != IntPtr.Zero)
						retCert = new X509Certificate(hCert);
				}

				// The hash bytes are freed only after the search, because the blob at pb still
				// points at them until then.
				if (BinHash.Bytes != IntPtr.Zero)
					Marshal.FreeHGlobal(BinHash.Bytes);
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				// The blob buffer is freed in finally, so it is released even when the store
				// cannot be opened.
				if (pb != IntPtr.Zero)
					Marshal.FreeHGlobal(pb);
				if (hCert != IntPtr.Zero)
					Win32CryptoAPI.CertFreeCertificateContext(hCert);
				if (hStore != IntPtr.Zero)
					Win32CryptoAPI.CertCloseStore(hStore, 0);
			}

			return retCert;
		}

		/// <summary>
		/// Hash lookup like the overload above, with isLocalMachine choosing the machine's store
		/// over the user's.
		/// </summary>
		public static X509Certificate FindInCertificatesHash(byte[] arrHash, string strStoreName, uint uintEncoding, bool isLocalMachine)
		{
			IntPtr hStore = IntPtr.Zero;
			IntPtr hCert = IntPtr.Zero;
			IntPtr pb = IntPtr.Zero;
			X509Certificate retCert = null;

			try
			{
				CRYPTOAPI_BLOB BinHash;

				BinHash.Bytes = IntPtr.Zero;
				BinHash.Length = arrHash.Length;
				BinHash.Bytes = Marshal.AllocHGlobal(arrHash.Length);

				Marshal.Copy(arrHash, 0, BinHash.Bytes, arrHash.Length);

				pb = Marshal.AllocHGlobal(Marshal.SizeOf(BinHash));
				Marshal.StructureToPtr(BinHash, pb, true);

				if (isLocalMachine)
					hStore = Win32CryptoAPI.CertOpenStore((IntPtr)CERT_STORE_PROV_SYSTEM, 0, IntPtr.Zero, CERT_SYSTEM_STORE_LOCAL_MACHINE, strStoreName);
				else
					hStore = Win32CryptoAPI.CertOpenSystemStore(IntPtr.Zero, strStoreName);

				if (hStore != IntPtr.Zero)
				{
					hCert = Win32CryptoAPI.CertFindCertificateInStore(hStore, uintEncoding, 0, CertCompare.INT_CERT_FIND_SHA1_HASH, pb, IntPtr.Zero);
					if (hCert != IntPtr.Zero)
						retCert = new X509Certificate(hCert);
				}

				if (BinHash.Bytes != IntPtr.Zero)
					Marshal.FreeHGlobal(BinHash.Bytes);
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (pb != IntPtr.Zero)
					Marshal.FreeHGlobal(pb);
				if (hCert != IntPtr.Zero)
					Win32CryptoAPI.CertFreeCertificateContext(hCert);
				if (hStore != IntPtr.Zero)
					Win32CryptoAPI.CertCloseStore(hStore, 0);
			}

			return retCert;
		}

		/// <summary>
		/// Parallel to extensionOID: entry i names the extension whose OID is extensionOID[i], and
		/// both arrays hold 21 entries. The EKU search selects its handling by this name.
		/// </summary>
		private static string[] OIDNAMES = new string[] {
                "szOID_AUTHORITY_KEY_IDENTIFIER", 
                "szOID_KEY_ATTRIBUTES",
                "szOID_CERT_POLICIES_95",
                "szOID_KEY_USAGE_RESTRICTION",
                "szOID_SUBJECT_ALT_NAME",
                "szOID_ISSUER_ALT_NAME",
                "szOID_BASIC_CONSTRAINTS",
                "szOID_KEY_USAGE",
                "szOID_PRIVATEKEY_USAGE_PERIOD",
                "szOID_BASIC_CONSTRAINTS2",
                "szOID_CERT_POLICIES",
                "szOID_ANY_CERT_POLICY",
                "szOID_AUTHORITY_KEY_IDENTIFIER2",
                "szOID_SUBJECT_KEY_IDENTIFIER",
                "szOID_SUBJECT_ALT_NAME2",
                "szOID_ISSUER_ALT_NAME2",
                "szOID_CRL_REASON_CODE",
                "szOID_REASON_CODE_HOLD",
                "szOID_CRL_DIST_POINTS",
                "szOID_ENHANCED_KEY_USAGE",
                "szOID_NETSCAPE_CERT_TYPE"};

		private static string[] extensionOID = new string[] {
                "2.5.29.1", 
                "2.5.29.2",
                "2.5.29.3",
                "2.5.29.4",
                "2.5.29.7",
                "2.5.29.8",
                "2.5.29.10",
                "2.5.29.15",
                "2.5.29.16",
                "2.5.29.19",
                "2.5.29.32",
                "2.5.29.32.0",
                "2.5.29.35",
                "2.5.29.14",
                "2.5.29.17",
                "2.5.29.18",
                "2.5.29.21",
                "2.5.29.23",
                "2.5.29.31",
                "2.5.29.37",
                "2.16.840.1.113730.1.1"};


		/// <summary>
		/// Maps each issuer display name in the current user's named store to the first certificate
		/// seen with that issuer.
		/// </summary>
		public static Hashtable EnumerateCAsInHashTable(string strStoreName)
		{
			IntPtr hStore = IntPtr.Zero;
			IntPtr hCert = IntPtr.Zero;
			Hashtable htRes = new Hashtable();
			StringBuilder strName = new StringBuilder(128);

			try
			{
				hStore = Win32CryptoAPI.CertOpenSystemStore(IntPtr.Zero, strStoreName);
				if (hStore != IntPtr.Zero)
				{
					// Passing the previous context back to CertEnumCertificatesInStore releases it
					// and moves to the next one. After the last certificate the call returns zero,
					// so a completed loop leaves nothing to free.
					while ((hCert = Win32CryptoAPI.CertEnumCertificatesInStore(hStore, hCert)) != IntPtr.Zero)
					{
						if (hCert != IntPtr.Zero)
						{
							strName = new StringBuilder(128);
							// The simple display name is asked for, and the issuer flag gives the issuer's
							// name rather than the subject's; the 128-character buffer bounds the
							// returned text.
							int size = Win32CryptoAPI.CertGetNameString(hCert, CertName.INT_CERT_NAME_SIMPLE_DISPLAY_TYPE, CertName.INT_CERT_NAME_ISSUER_FLAG, IntPtr.Zero, strName, 128);
							// Names for which the call returns zero are skipped. A later
							// certificate with an issuer name already present is ignored rather
							// than replacing the first.
							if (size > 0)
								if (!htRes.ContainsKey(strName.ToString()))
									htRes.Add(strName.ToString(), new X509Certificate(hCert));
						}
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				// This runs only when enumeration stopped early through an exception, since a
				// completed loop leaves hCert zero.
				if (hCert != IntPtr.Zero)
					Win32CryptoAPI.CertFreeCertificateContext(hCert);
				if (hStore != IntPtr.Zero)
					Win32CryptoAPI.CertCloseStore(hStore, 0);
			}

			return htRes;
		}

		/// <summary>
		/// Lists the issuer display name of each certificate in the current user's named store, in
		/// enumeration order, keeping duplicates.
		/// </summary>
		public static ArrayList EnumerateCAsInArrayList(string strStoreName)
		{
			IntPtr hStore = IntPtr.Zero;
			IntPtr hCert = IntPtr.Zero;
			ArrayList ralRes = new ArrayList();
			StringBuilder strName = new StringBuilder(128);

			try
			{
				hStore = Win32CryptoAPI.CertOpenSystemStore(IntPtr.Zero, strStoreName);
				if (hStore != IntPtr.Zero)
				{
					while ((hCert = Win32CryptoAPI.CertEnumCertificatesInStore(hStore, hCert)) != IntPtr.Zero)
					{
						if (hCert != IntPtr.Zero)
						{
							strName = new StringBuilder(128);
							int size = Win32CryptoAPI.CertGetNameString(hCert, CertName.INT_CERT_NAME_SIMPLE_DISPLAY_TYPE, CertName.INT_CERT_NAME_ISSUER_FLAG, IntPtr.Zero, strName, 128);
							if (size > 0)
								ralRes.Add(strName.ToString());
						}
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (hCert != IntPtr.Zero)
					Win32CryptoAPI.CertFreeCertificateContext(hCert);
				if (hStore != IntPtr.Zero)
					Win32CryptoAPI.CertCloseStore(hStore, 0);
			}

			return ralRes;
		}

		/// <summary>
		/// Wraps every certificate in the current user's named store in an X509Certificate and
		/// returns them in enumeration order.
		/// </summary>
		public static X509CertificateCollection EnumerateCertificates(string strStoreName)
		{
			IntPtr hStore = IntPtr.Zero;
			IntPtr hCert = IntPtr.Zero;
			X509Certificate objCert = null;
			X509CertificateCollection hcRetValue = new X509CertificateCollection();
			try
			{
				hStore = Win32CryptoAPI.CertOpenSystemStore(IntPtr.Zero, strStoreName);
				if (hStore != IntPtr.Zero)
				{
					while ((hCert = Win32CryptoAPI.CertEnumCertificatesInStore(hStore, hCert)) != IntPtr.Zero)
					{
						if (hCert != IntPtr.Zero)
						{
							objCert = new X509Certificate(hCert);
							if (objCert != null)
								hcRetValue.Add(objCert);
						}
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (hCert != IntPtr.Zero)
					Win32CryptoAPI.CertFreeCertificateContext(hCert);
				if (hStore != IntPtr.Zero)
					Win32CryptoAPI.CertCloseStore(hStore, 0);
			}

			return hcRetValue;
		}

		/// <summary>
		/// Returns the first certificate in the chosen store whose enhanced key usage list contains
		/// strEku after trimming both sides, or null.
		/// </summary>
		public static X509Certificate FindInCertificatesEku(string strEku, string strStoreName, bool isLocalMachine)
		{
			X509Certificate RetValue = null;
			IntPtr hStore = IntPtr.Zero;
			IntPtr hCert = IntPtr.Zero;

			CERT_INFO certInfo;
			CERT_CONTEXT pCertContext;
			string[] arrEkus;

			bool isStop = false;

			try
			{

				if (isLocalMachine)
					hStore = Win32CryptoAPI.CertOpenStore((IntPtr)CERT_STORE_PROV_SYSTEM, 0, IntPtr.Zero, CERT_SYSTEM_STORE_LOCAL_MACHINE, strStoreName);
				else
					hStore = Win32CryptoAPI.CertOpenSystemStore(IntPtr.Zero, strStoreName);

				if (hStore != IntPtr.Zero)
				{
					while ((hCert = Win32CryptoAPI.CertEnumCertificatesInStore(hStore, hCert)) != IntPtr.Zero)
					{
						if (hCert != IntPtr.Zero)
						{
							// The handle points at a CERT_CONTEXT, whose certificate-info pointer
							// leads to the extension count and array.
							pCertContext = (CERT_CONTEXT)System.Runtime.InteropServices.Marshal.PtrToStructure(hCert, typeof(CERT_CONTEXT));
							certInfo = (CERT_INFO)System.Runtime.InteropServices.Marshal.PtrToStructure(pCertContext.PtrToCertInfo, typeof(CERT_INFO));

							// n is the number of extensions, and start points to the first
							// CERT_EXTENSION; both are passed to CertFindExtension together, so
							// they come from the same CERT_INFO, whose marshalled layout places
							// them for 32-bit and 64-bit processes alike.
							int n = certInfo.cExtension;
							IntPtr start = certInfo.rgExtension;
							IntPtr pExtension = IntPtr.Zero;
							IntPtr pvData = IntPtr.Zero;
							uint cbData = 0;

							System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();

							// The OIDs are tried one by one, and a certificate without a given
							// extension simply skips that OID.
							for (int i = 0; i < extensionOID.Length; i++)
							{
								pExtension = Win32CryptoAPI.CertFindExtension(extensionOID[i], n, start);
								if (pExtension != IntPtr.Zero)
								{
									CERT_EXTENSION ext = (CERT_EXTENSION)System.Runtime.InteropServices.Marshal.PtrToStructure(pExtension, typeof(CERT_EXTENSION));
									// First pass with a zero output buffer only reports the
									// decoded size in cbData; the second pass decodes into a
									// buffer of exactly that size.
									if (Win32CryptoAPI.CryptDecodeObject(CertEncoding.UINT_X509_ASN_ENCODING | CertEncoding.UINT_PKCS_7_ASN_ENCODING, extensionOID[i], ext.pbData, (uint)ext.cbData, 0, IntPtr.Zero, ref cbData))
									{
										pvData = Marshal.AllocHGlobal((int)cbData);
										if (Win32CryptoAPI.CryptDecodeObject(CertEncoding.UINT_X509_ASN_ENCODING | CertEncoding.UINT_PKCS_7_ASN_ENCODING, extensionOID[i], ext.pbData, (uint)ext.cbData, 0, pvData, ref cbData))
										{
											// Only the enhanced key usage case is handled, so
											// other decoded extensions are freed and otherwise
											// ignored.
											switch (OIDNAMES[i])
											{
												case "szOID_ENHANCED_KEY_USAGE":
													arrEkus = getENHANCED_KEY_USAGE(pvData);
													if (arrEkus != null)
													{
														for (int j = 0; j < arrEkus.Length; j++)
														{
															// Matching is an exact string comparison of trimmed
															// OID text. A null strEku throws here once an EKU
															// extension is found.
															if (strEku.Trim() == arrEkus[j].Trim())
															{
																isStop = true;
																break;
															}
														}
													}
													break;
											}
										}
										// The decode buffer is released on every iteration whether
										// or not the second decode succeeded.
										Marshal.FreeHGlobal(pvData);
									}
								}

								// A match ends the OID loop at once, leaving the remaining
								// extensions unchecked.
								if (isStop)
									break;
							}

							// Breaking out keeps hCert non-zero, so the finally block frees this
							// context after the certificate object has been built from it.
							if (isStop)
							{
								RetValue = new X509Certificate(hCert);
								break;
							}
						}
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (hCert != IntPtr.Zero)
					Win32CryptoAPI.CertFreeCertificateContext(hCert);
				if (hStore != IntPtr.Zero)
					Win32CryptoAPI.CertCloseStore(hStore, 0);
			}

			return RetValue;
		}

		/// <summary>
		/// Turns a decoded CERT_ENHKEY_USAGE into an array of its usage OID strings, one entry per
		/// identifier and empty when the count is zero. Each string is also written to the console.
		/// </summary>
		private static string[] getENHANCED_KEY_USAGE(IntPtr pExten)
		{
			string[] retValue = null;
			string strUsage = "";

			CERT_ENHKEY_USAGE ceu = (CERT_ENHKEY_USAGE)System.Runtime.InteropServices.Marshal.PtrToStructure(pExten, typeof(CERT_ENHKEY_USAGE));
			int c = ceu.cUsageIdentifier;
			// rgpszUsageIdentifier points to an array of pointers, each to a null-terminated ANSI
			// OID string.
			IntPtr start = ceu.rgpszUsageIdentifier;
			IntPtr p = IntPtr.Zero;

			retValue = new string[c];

			for (int i = 0; i < c; i++)
			{
				// Reads the pointer at the current slot, then advances by one pointer width. With
				// two usages in a 64-bit process, the slots sit at start and start + 8.
				p = Marshal.ReadIntPtr(start, 0);
				strUsage = Marshal.PtrToStringAnsi(p);
				Console.WriteLine("  {0} ", strUsage);
				start = start + IntPtr.Size;
				retValue[i] = strUsage;
			}

			return retValue;
		}
		#endregion
	}
}
