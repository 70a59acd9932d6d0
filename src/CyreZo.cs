/*
 * Sends support logs and customer feedback by email along two routes: System.Web.Mail over SMTP
 * with CDO authentication fields, and the Outlook COM object model. It also declares crypt32 and
 * kernel32 P/Invoke signatures and WinCrypt-style constants for reading Windows certificate
 * stores. Both SMTP methods build the message from MelsatiaPreferences and CriticalDetails, return
 * true once SmtpMail.Send returns, and return false after logging any exception. The Outlook
 * methods share three instance fields that each call overwrites and then clears. The certificate
 * constants are combined into find, encoding and name flags for the native calls, and results can
 * be kept in the typed collections.
 */
#define DEBUG
#define TRACE
#region Using Directives
using GUIFuncLib;
using GUIFuncLib.DataHandler;
using GUIFuncLib.DataHandler.ZMPreferences;

using System;
using System.IO;
using System.Web;
using System.Text;

using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Web.Mail;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
#endregion

namespace CyreZo
{
	/// <summary>
	/// Every method runs synchronously on the caller's thread and reports success as a bool, with
	/// failures logged through BugsHandler under the tag "CyreZo".
	/// </summary>
	public class AsyncEmail
	{
		/// <summary>
		/// The Application, NameSpace and MailItem references are shared by all three Outlook
		/// methods, so concurrent Outlook calls on one instance overwrite each other's objects;
		/// unlike the SMTP methods, those calls are not locked.
		/// </summary>
		private Outlook.Application app;
		private Outlook.NameSpace ns;
		private Outlook.MailItem message;
		public AsyncEmail()
		{
		}

		/// <summary>
		/// This function is used to send the log file as an e-mail attachment over SMTP.
		/// This is implemented in case the Microsoft MAPI COM API are missing on the system.
		/// </summary>
		public bool SendEmail(string strDestFile)
		{
			// retVal becomes true only after the send call returns without throwing, so false
			// covers a bad preference value, a missing attachment file and any SMTP failure alike.
			bool retVal = false;
			try
			{
				// The lock covers only calls made through this same instance, while
				// SmtpMail.SmtpServer set below is a static value shared by the whole process.
				lock(this)
				{
					//Now try sending mail
					System.Web.Mail.MailMessage msg = new System.Web.Mail.MailMessage();
					msg.From = "noreply@mailhost.example";
					// A null EmailAddress makes Trim throw, which the catch turns into a false
					// result; a blank address leaves To unset.
					if (MelsatiaPreferences.EmailAddress.Trim() != "")
						msg.To = MelsatiaPreferences.EmailAddress;
					// The subject embeds the user's email followed by the login ID in double angle
					// brackets, for example "Support Logs from a@b<<jdoe>>".
					msg.Subject = "Support Logs from " + CriticalDetails.UserEmail +"<<"+ CriticalDetails.UserSecurityDetails.UserLoginID +">>";
					msg.Body = "Log files from VALDAVIO Client";
					// MailAttachment is given the file path, so strDestFile must name an existing
					// readable file or the call fails into the catch.
					msg.Attachments.Add(new MailAttachment(strDestFile));

					// These CDO configuration fields switch on SMTP authentication (value 1 is
					// basic authentication) and supply the user name and password stored in
					// preferences.
					msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate","1");
					msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", MelsatiaPreferences.UserName);
					msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword",MelsatiaPreferences.Password);

					// The server is set right before Send on every call, so a changed SMTPServer
					// preference takes effect on the next message.
					SmtpMail.SmtpServer = MelsatiaPreferences.SMTPServer;
					SmtpMail.Send(msg);
					retVal = true;
				}
			}
			catch(Exception ex)
			{
				// The exception is logged and swallowed, so callers learn of the failure only from
				// the false return value.
				BugsHandler.Instance.Log (ex,"CyreZo");
			}
			return retVal;
		}

		/// <summary>
		/// Same flow as SendEmail, but it sends the caller's text to the support-logs address with
		/// no attachment and a "Customer Feedback" subject.
		/// </summary>
		public bool SendSupportEmail(string strBody)
		{
			bool retVal = false;
			try
			{
				lock(this)
				{
					//Now try sending mail
					System.Web.Mail.MailMessage msg = new System.Web.Mail.MailMessage();
					msg.From = "noreply@mailhost.example";
					// If SupportLogsEmailAddress is blank, To stays unset; if it is null, Trim
					// throws and the method returns false.
					if (MelsatiaPreferences.SupportLogsEmailAddress.Trim() != "")
						msg.To = MelsatiaPreferences.SupportLogsEmailAddress;
					msg.Subject = "Customer Feedback " + CriticalDetails.UserEmail +"<<"+ CriticalDetails.UserSecurityDetails.UserLoginID +">>";
					msg.Body = strBody;

					msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate","1");
					msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", MelsatiaPreferences.UserName);
					msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword",MelsatiaPreferences.Password);

					SmtpMail.SmtpServer = MelsatiaPreferences.SMTPServer;
					SmtpMail.Send(msg);
					retVal = true;
				}
			}
			catch(Exception ex)
			{
				 BugsHandler.Instance.Log (ex,"CyreZo");
			}
			return retVal;
		}
 

        /// <summary>
        /// This function is used to send mail through Microsoft Outlook when all other mechanisms fail. 
        /// </summary>
        public  bool sendMailViaOutlook(string destFile)
		{
			bool retVal = false;
			try
			{
				// Creating the Application starts or attaches to Outlook through COM, which throws
				// when Outlook is not registered, and the catch then turns that into an
				// ApplicationException.
				app = new Outlook.Application();
				ns = app.GetNamespace("MAPI");
				// Logon with null profile and password, no dialog and no new session uses the
				// current or default MAPI profile without prompting.
				ns.Logon(null,null,false,false);

				// CreateItem returns a generic object, so the cast to MailItem is needed before
				// To, Body, Subject and Attachments can be set.
				message = (Outlook.MailItem)app.CreateItem(Outlook.OlItemType.olMailItem);
				// With a blank EmailAddress the item is shown with To empty; a null address throws
				// and is handled in the catch.
				if (MelsatiaPreferences.EmailAddress.Trim() != "")
					message.To = MelsatiaPreferences.EmailAddress;
				string bodyMsg = "Log files from CyreZo Client";
				message.Body = bodyMsg;
				message.Subject = "Support Logs from " + CriticalDetails.UserEmail +"<<"+ CriticalDetails.UserSecurityDetails.UserLoginID +">>";
				object pathToFile = destFile;
				object documentName = Path.GetFileName(destFile);
				// Attachment position is one past the body text, so the attachment is placed after
				// the message; for "Log files from CyreZo Client" (29 chars) this gives 30.
				int bodyLen = bodyMsg.Length + 1;
				object olByValue = 1;
				// The file is attached with type 1 (olByValue, a full copy of the file) at
				// character position bodyLen, which is 29 for the 28-character body, and the
				// display name is the file name without its directory.
				message.Attachments.Add(pathToFile,olByValue,bodyLen,documentName);
				// Display(false) opens the item non-modally and returns at once, so a true result
				// means the draft was shown, not that it was sent.
				message.Display(false);

				retVal = true;
			}
			catch(Exception ex)
			{
 				BugsHandler.Instance.Log (ex,"CyreZo");

				// Only exceptions whose lowercased message contains "com" after its first
				// character are rethrown, as an ApplicationException asking for Outlook; any other
				// error returns false.
				if (ex.Message.ToLower().IndexOf("com")>0)
					throw new ApplicationException ("Please install Outlook");
				// The fields are cleared only when a MailItem was created, so an exception before
				// CreateItem leaves app and ns holding the objects from this call.
				if ( message!= null)
				{
					message = null;
					ns = null;
					app = null;
				}
				retVal = false;
			}
			finally
			{
				// The finally also runs after the rethrow above, so the shared references are
				// released on every path where message was set.
				if( message !=null)
				{
					message = null;
					ns = null;
					app = null;
				}
			}
			return retVal;
		}

		/// <summary>
        /// This function is used to send mail through Microsoft Outlook when all other mechanisms fail. 
        /// </summary>
		public  bool sendMailViaOutlook (string destinationAddress, string subject, string body)
		{
			bool retVal = false;
			try
			{
				app = new Outlook.Application();
				ns = app.GetNamespace("MAPI");
				ns.Logon(null,null,false,false);

				// NOTE: We have to cast the Outlook.MailItem for explicit Display method fo Multiple Inspectors. Object library 9 defines it otherwise.
				message = (Outlook.MailItem)app.CreateItem(Outlook.OlItemType.olMailItem);
				// A null or blank destination leaves To empty in the displayed item rather than
				// throwing.
				if (destinationAddress != null && destinationAddress.Trim() != "")
					message.To = destinationAddress;
				message.Body = body;
				message.Subject = subject;

				// Display the mailitem
				message.Display(true);	//blocking call
				retVal = true;
			
			}
			catch(Exception ex)
			{
 				BugsHandler.Instance.Log (ex,"CyreZo");

				// Here "com" anywhere in the lowercased message, including at its start, causes
				// the rethrow as an ApplicationException.
				if (ex.Message.ToLower().IndexOf("com")>=0)
					throw new ApplicationException ("Please install Outlook");
				if ( message!= null)
				{
					message = null;
					ns = null;
					app = null;
				}
				retVal = false;
			}
			finally
			{
				if( message !=null)
				{
					message = null;
					ns = null;
					app = null;
				}
			}
			return retVal;
		}

				
		/// <summary>
		/// Outlook counterpart of SendSupportEmail: sends immediately to the support-logs
		/// address with no attachment.
		/// </summary>
		public bool sendSupportMailViaOutlook(string strBody)
		{
			bool retVal = false;
			try
			{
				app = new Outlook.Application();
				ns = app.GetNamespace("MAPI");
				ns.Logon(null,null,false,false);

				message = (Outlook.MailItem)app.CreateItem(Outlook.OlItemType.olMailItem);
				if (MelsatiaPreferences.SupportLogsEmailAddress.Trim() != "")
					message.To = MelsatiaPreferences.SupportLogsEmailAddress;
				message.Body = strBody;
				message.Subject = "Customer Feedback " + CriticalDetails.UserEmail +"<<"+ CriticalDetails.UserSecurityDetails.UserLoginID +">>";
				// Send() dispatches the item without showing it, so no user action is needed,
				// unlike the two display-based methods.
				message.Send();
			
				retVal = true;
			
			}
			catch(Exception ex)
			{
 				BugsHandler.Instance.Log (ex,"CyreZo");

				// As in the attachment variant, a "com" match after the first character is
				// rethrown as an ApplicationException and other errors yield false.
				if (ex.Message.ToLower().IndexOf("com")>0)
					throw new ApplicationException ("Please install Outlook");
				if ( message!= null)
				{
					message = null;
					ns = null;
					app = null;
				}
				retVal = false;
			}
			finally
			{
				if( message !=null)
				{
					message = null;
					ns = null;
					app = null;
				}
			}
			return retVal;
		}
	}

	/// <summary>
	/// Certificate Store Names
	/// </summary>
	public class CertStore
	{
		/// <summary>
		/// These store names are the strings passed as strStoreName to CertOpenSystemStore, for
		/// example "MY" for the personal certificate store.
		/// </summary>
		public const string STR_CERTSTORE_MY	="MY";
		public const string STR_CERTSTORE_CA	="CA";
		public const string STR_CERTSTORE_TRUST	="TRUST";
		public const string STR_CERTSTORE_ROOT	="ROOT";
		public const string STR_CERTSTORE_USERDS="USERDS";

	}

	/// <summary>
	/// Adapted from WinCrypt.h
	/// </summary>
	public class CertEncoding
	{
		// Message types for CryptDecodeMessage and CryptDecodeObject

		public const uint UINT_CRYPT_ASN_ENCODING			=0x00000001;
		/// <summary>
		/// The CRYPT and X509 values occupy the low word and the PKCS_7 values the high word, so
		/// they are combined with OR, for example X509_ASN | PKCS_7_ASN = 0x00010001.
		/// </summary>
		public const uint UINT_CRYPT_NDR_ENCODING			=0x00000002;

		public const uint UINT_X509_ASN_ENCODING        = 0x00000001;
		public const uint UINT_X509_NDR_ENCODING        = 0x00000002;
		public const uint UINT_PKCS_7_ASN_ENCODING      = 0x00010000;
		public const uint UINT_PKCS_7_NDR_ENCODING      = 0x00020000;

	}

	/// <summary>
	/// Adapted from WinCert.h
	/// </summary>
#pragma warning disable 108
	public class CertInfo
	{
		// Certificate information versions
		public const int INT_CERT_INFO_VERSION_FLAG                     = 1;
		/// <summary>
		/// Each flag is one field of a certificate's info block, and CertCompare ORs them into the
		/// low 16 bits of a find type to choose subject or issuer.
		/// </summary>
		public const int INT_CERT_INFO_SERIAL_NUMBER_FLAG               = 2;
		public const int INT_CERT_INFO_SIGNATURE_ALGORITHM_FLAG         = 3;
		public const int INT_CERT_INFO_ISSUER_FLAG                      = 4;
		public const int INT_CERT_INFO_NOT_BEFORE_FLAG                  = 5;
		public const int INT_CERT_INFO_NOT_AFTER_FLAG                   = 6;
		public const int INT_CERT_INFO_SUBJECT_FLAG                     = 7;
		public const int INT_CERT_INFO_SUBJECT_PUBLIC_KEY_INFO_FLAG     = 8;
		public const int INT_CERT_INFO_ISSUER_UNIQUE_ID_FLAG            = 9;
		public const int INT_CERT_INFO_SUBJECT_UNIQUE_ID_FLAG           = 10;
		public const int INT_CERT_INFO_EXTENSION_FLAG                   = 11;
	}
#pragma warning restore 108

	/// <summary>
	/// Adapted from WinCert.h
	/// </summary>
#pragma warning disable 108
	public class CertCompare
	{
		/// <summary>
		/// A find type keeps its compare code above INT_CERT_COMPARE_SHIFT and its info flag in the
		/// bits under this mask, so (type &gt;&gt; 16) recovers the compare code and (type &amp;
		/// 0xFFFF) the flag.
		/// </summary>
		public const int INT_CERT_COMPARE_MASK                  = 0xFFFF;
		public const int INT_CERT_COMPARE_SHIFT                 = 16;
		public const int INT_CERT_COMPARE_ANY                   = 0;
		public const int INT_CERT_COMPARE_SHA1_HASH             = 1;
		public const int INT_CERT_COMPARE_NAME                  = 2;
		public const int INT_CERT_COMPARE_ATTR                  = 3;
		public const int INT_CERT_COMPARE_MD5_HASH              = 4;
		public const int INT_CERT_COMPARE_PROPERTY              = 5;
		public const int INT_CERT_COMPARE_PUBLIC_KEY            = 6;

		public const int INT_CERT_COMPARE_HASH                  =INT_CERT_COMPARE_SHA1_HASH;
		public const int INT_CERT_COMPARE_NAME_STR_A            = 7;
		public const int INT_CERT_COMPARE_NAME_STR_W            = 8;
		public const int INT_CERT_COMPARE_KEY_SPEC              = 9;
		public const int INT_CERT_COMPARE_ENHKEY_USAGE          = 10;
		public const int INT_CERT_COMPARE_CTL_USAGE             = INT_CERT_COMPARE_ENHKEY_USAGE;

		/// <summary>
		/// Each find value is its compare code shifted left by 16, for example
		/// INT_CERT_FIND_SHA1_HASH = 1 &lt;&lt; 16 = 0x10000, and INT_CERT_FIND_ANY is 0.
		/// </summary>
		public const int INT_CERT_FIND_ANY								= (INT_CERT_COMPARE_ANY << INT_CERT_COMPARE_SHIFT);
		public const int INT_CERT_FIND_SHA1_HASH				= (INT_CERT_COMPARE_SHA1_HASH << INT_CERT_COMPARE_SHIFT);
		public const int INT_CERT_FIND_MD5_HASH					= (INT_CERT_COMPARE_MD5_HASH << INT_CERT_COMPARE_SHIFT);
		public const int INT_CERT_FIND_HASH						= INT_CERT_FIND_SHA1_HASH;
		public const int INT_CERT_FIND_PROPERTY					= (INT_CERT_COMPARE_PROPERTY << INT_CERT_COMPARE_SHIFT);
		public const int INT_CERT_FIND_PUBLIC_KEY				= (INT_CERT_COMPARE_PUBLIC_KEY << INT_CERT_COMPARE_SHIFT);
		/// <summary>
		/// Name searches also OR in the field flag, for example subject name = (2 &lt;&lt; 16) | 7
		/// = 0x20007 and INT_CERT_FIND_ISSUER_NAME = (2 &lt;&lt; 16) | 4 = 0x20004.
		/// </summary>
		public const int INT_CERT_FIND_SUBJECT_NAME	    = (INT_CERT_COMPARE_NAME << INT_CERT_COMPARE_SHIFT | CertInfo.INT_CERT_INFO_SUBJECT_FLAG);
		public const int INT_CERT_FIND_SUBJECT_ATTR	    = (INT_CERT_COMPARE_ATTR << INT_CERT_COMPARE_SHIFT | CertInfo.INT_CERT_INFO_SUBJECT_FLAG);
		public const int INT_CERT_FIND_ISSUER_NAME			= (INT_CERT_COMPARE_NAME << INT_CERT_COMPARE_SHIFT | CertInfo.INT_CERT_INFO_ISSUER_FLAG);
		public const int INT_CERT_FIND_ISSUER_ATTR			= (INT_CERT_COMPARE_ATTR << INT_CERT_COMPARE_SHIFT | CertInfo.INT_CERT_INFO_ISSUER_FLAG);
		public const int INT_CERT_FIND_SUBJECT_STR_A		= (INT_CERT_COMPARE_NAME_STR_A << INT_CERT_COMPARE_SHIFT | CertInfo.INT_CERT_INFO_SUBJECT_FLAG);
		/// <summary>
		/// The wide-string subject search is (8 &lt;&lt; 16) | 7 = 0x80007, and the unsuffixed
		/// INT_CERT_FIND_SUBJECT_STR aliases it.
		/// </summary>
		public const int INT_CERT_FIND_SUBJECT_STR_W		= (INT_CERT_COMPARE_NAME_STR_W << INT_CERT_COMPARE_SHIFT | CertInfo.INT_CERT_INFO_SUBJECT_FLAG);
		public const int INT_CERT_FIND_SUBJECT_STR			= INT_CERT_FIND_SUBJECT_STR_W;
		public const int INT_CERT_FIND_ISSUER_STR_A			= (INT_CERT_COMPARE_NAME_STR_A << INT_CERT_COMPARE_SHIFT | CertInfo.INT_CERT_INFO_ISSUER_FLAG);
		public const int INT_CERT_FIND_ISSUER_STR_W			= (INT_CERT_COMPARE_NAME_STR_W << INT_CERT_COMPARE_SHIFT | CertInfo.INT_CERT_INFO_ISSUER_FLAG);
		public const int INT_CERT_FIND_ISSUER_STR				= INT_CERT_FIND_ISSUER_STR_W;
		public const int INT_CERT_FIND_KEY_SPEC					= (INT_CERT_COMPARE_KEY_SPEC << INT_CERT_COMPARE_SHIFT);
		public const int INT_CERT_FIND_ENHKEY_USAGE			= (INT_CERT_COMPARE_ENHKEY_USAGE << INT_CERT_COMPARE_SHIFT);
		public const int INT_CERT_FIND_CTL_USAGE				= INT_CERT_FIND_ENHKEY_USAGE;
	}

#pragma warning restore 108

	/// <summary>
	/// Adapted from WinCert.h
	/// </summary>
#pragma warning disable 108
	public class CertName
	{
		/// <summary>
		/// These are the intType values for CertGetNameString and select which name form is
		/// returned, from email address to user principal name.
		/// </summary>
		public const int INT_CERT_NAME_EMAIL_TYPE               = 1;
		public const int INT_CERT_NAME_RDN_TYPE                 = 2;
		public const int INT_CERT_NAME_ATTR_TYPE                = 3;
		public const int INT_CERT_NAME_SIMPLE_DISPLAY_TYPE      = 4;
		public const int INT_CERT_NAME_FRIENDLY_DISPLAY_TYPE    = 5;
		public const int INT_CERT_NAME_DNS_TYPE                 = 6;
		public const int INT_CERT_NAME_URL_TYPE                 = 7;
		public const int INT_CERT_NAME_UPN_TYPE                 = 8;

		/// <summary>
		/// Passing INT_CERT_NAME_ISSUER_FLAG as intFlags makes CertGetNameString read the issuer's
		/// name instead of the subject's.
		/// </summary>
		public const int INT_CERT_NAME_ISSUER_FLAG              = 0x1;
		public const int INT_CERT_NAME_DISABLE_IE4_UTF8_FLAG    = 0x00010000;
	}
#pragma warning restore 108


	/// <summary>
	/// This class is used to encapsulate a X509 certificate
	/// </summary>
	public class CustomX509Certificate
	{
		/// <summary>
		/// IssuedTo, IssuedBy, ExpiryOn and FriendlyName are plain display fields that are filled
		/// separately from ManagedCertificate, so nothing keeps them in step with it.
		/// </summary>
		public string IssuedTo;
		public string IssuedBy;
		public DateTime ExpiryOn;
		public string FriendlyName;
		public X509Certificate ManagedCertificate;

		public CustomX509Certificate()
		{
			// The constructor leaves each string empty rather than null and ExpiryOn at
			// DateTime.MinValue, which marks an expiry that has not been set.
			IssuedTo = IssuedBy = FriendlyName = "";
			ExpiryOn = DateTime.MinValue;
			ManagedCertificate=null;
		}
	}

	/// <summary>
	/// Summary description for CustomX509CertificatesCollection.
	/// </summary>
	public class CustomX509CertificatesCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// List.Add returns the zero-based index where the certificate was stored.
		/// </summary>
		public int Add (CustomX509Certificate objNew)
		{
			return base.List.Add(objNew);
		}
		public CustomX509Certificate this[int intIndex]
		{
			// The getter casts, so an item of another type added through the IList interface of
			// CollectionBase throws InvalidCastException here.
			get { return (CustomX509Certificate)base.List[intIndex]; }
			set { base.List[intIndex]=value; }
		}
	}

	/// <summary>
	/// Summary description for X509Issuer.
	/// </summary>
	public class X509Issuer
	{
		public string IssuerName;
		public string IssuerUniqueId;

		/// <summary>
		/// Both fields start as empty strings, so callers can compare or trim them without a null
		/// check.
		/// </summary>
		public X509Issuer()
		{
			IssuerName = IssuerUniqueId = "";
		}
	}

	public class X509IssuersCollection : System.Collections.CollectionBase
	{
		public int Add (X509Issuer objNew)
		{
			return base.List.Add(objNew);
		}
		public X509Issuer this[int intIndex]
		{
			// As in the certificate collection, the cast throws InvalidCastException if the list
			// holds an item that is not an X509Issuer.
			get { return (X509Issuer)base.List[intIndex]; }
			set { base.List[intIndex]=value; }
		}
	}

    /// <summary>
    /// Summary description for Win32CryptoAPI.
    /// </summary>
    internal class Win32CryptoAPI
    {
        //Functions required for working with user's certificates
        [DllImport("crypt32.dll", SetLastError=true, CharSet=CharSet.Auto)]
        public static extern IntPtr CertOpenSystemStore(
            IntPtr ptrCryptProv,
            String strStoreName );

        /// <summary>
        /// Every store handle from the CertOpen* calls has to be released here; with SetLastError
        /// set, Marshal.GetLastWin32Error gives the reason when a call fails.
        /// </summary>
        [DllImport("crypt32.dll",SetLastError=true)]
        public static extern bool CertCloseStore(
            IntPtr ptrCertStore,
            uint uintFlags);

        /// <summary>
        /// Enumeration starts with IntPtr.Zero as the second argument, then passes the previous
        /// context, which the call frees; IntPtr.Zero comes back when no certificates remain.
        /// </summary>
        [DllImport("crypt32.dll",SetLastError=true)]
        public static extern IntPtr CertEnumCertificatesInStore(
            IntPtr ptrCertStore,
            IntPtr ptrPrevStore);

        /// <summary>
        /// The encoding comes from CertEncoding and the find type from CertCompare's INT_CERT_FIND
        /// values; passing the previous result in ptrPrevCertCntxt continues the search to the next
        /// match.
        /// </summary>
        [DllImport("crypt32.dll",SetLastError=true)]
        public static extern IntPtr CertFindCertificateInStore(
            IntPtr ptrCertStore,
            uint uintCertEncodingType,
            int intFindFlags,
            int uintFindType,
            IntPtr ptrFindParam,
            IntPtr ptrPrevCertCntxt);

        /// <summary>
        /// The argument is a certificate context, not a store, and only contexts that are not
        /// handed back to an enumerate or find call need freeing here.
        /// </summary>
        [DllImport("crypt32.dll",SetLastError=true)]
        public static extern bool CertFreeCertificateContext(
            IntPtr ptrCertStore);

        /// <summary>
        /// The return value counts characters including the terminating null, so calling first with
        /// a zero size gives the buffer capacity needed for the second call.
        /// </summary>
        [DllImport("crypt32.dll",SetLastError=true)]
        public static extern int CertGetNameString(
            IntPtr ptrCertContext,
            int intType,
            int intFlags,
            IntPtr ptrTypeParam,
            System.Text.StringBuilder strName,			
            int intSizeOfNameString );

        /// <summary>
        /// Converts a FILETIME, counted in 100-nanosecond intervals, into calendar fields, and
        /// returns false when the value cannot be converted.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError=true)]
        public static extern bool FileTimeToSystemTime(
            [In] ref FILETIME lpFileTime,
            out SYSTEMTIME lpSystemTime);

        /// <summary>
        /// This overload and the next bind to the same CertOpenStore entry point and differ only in
        /// how pvPara is marshalled, as a string or as a raw pointer.
        /// </summary>
        [DllImport("CRYPT32.DLL", EntryPoint="CertOpenStore", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern IntPtr CertOpenStoreStringPara(
            int storeProvider,
            int encodingType,
            IntPtr hcryptProv,
            int flags,
            String pvPara);

        [DllImport("CRYPT32.DLL", EntryPoint="CertOpenStore", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern IntPtr CertOpenStoreIntPtrPara(
            int storeProvider,
            int encodingType,
            IntPtr hcryptProv,
            int flags,
            IntPtr pvPara);


        /// <summary>
        /// Here the provider is an IntPtr and the name is marshalled as an LPTStr, whose width
        /// follows CharSet.Auto.
        /// </summary>
        [DllImport("crypt32.dll", CharSet=CharSet.Auto,SetLastError=true)]
        public static extern IntPtr CertOpenStore
            (
            IntPtr storeProvider,
            uint dwMsgAndCertEncodingType,
            IntPtr hCryptProv,
            uint dwFlags,
            [MarshalAs(UnmanagedType.LPTStr)] String cchNameString
            );

        /// <summary>
        /// The public key length comes back in bits, and 0 signals a failure.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError=true )]
        public static extern int CertGetPublicKeyLength(
            uint dwCertEncodingType,
            IntPtr pPublicKeyInfo);

        /// <summary>
        /// The extension array and its count come from a certificate's info block, and IntPtr.Zero
        /// comes back when no extension has the given object identifier.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError=true)]
        public static extern IntPtr CertFindExtension(
            [In,
            MarshalAs(UnmanagedType.LPStr)]
            string pszObjId,
            int cExtensions,
            IntPtr rgExtensions);

        /// <summary>
        /// When pvStructInfo is null, cbStructInfo receives the size needed, so a second call with
        /// a buffer of that size decodes the structure.
        /// </summary>
        [DllImport("crypt32.dll")]
        public static extern bool CryptDecodeObject(
            uint CertEncodingType,
            [In,
            MarshalAs(UnmanagedType.LPStr)]
            string lpszStructType,
            IntPtr pbEncoded,
            uint cbEncoded,
            uint flags,
            [In, Out] byte[] pvStructInfo,
            ref uint cbStructInfo);

        /// <summary>
        /// The IntPtr overload lets the decoded structure go into unmanaged memory the caller
        /// allocates and must free.
        /// </summary>
        [DllImport("crypt32.dll")]
        public static extern bool CryptDecodeObject(
            uint CertEncodingType,
            [In,
            MarshalAs(UnmanagedType.LPStr)]
            string lpszStructType,
            IntPtr pbEncoded,
            uint cbEncoded,
            uint flags,
            IntPtr pvStructInfo,
            ref uint cbStructInfo);

    }
}
