using System;
using System.Collections.Specialized;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using WELRINIX.Clients.Office.Common.Exceptions;

namespace WELRINIX.Clients.Office.Common.Utilities
{
	/// <summary>
	/// WCF can sometimes throw exceptions
	/// about being unable to connect to the server
	/// (basically when a proxy is being used and is asking for credentials)
	/// In order to properly catch these we need to shim the exception
	/// and catch it in our normal error handling
	/// </summary>
	public class ProxyCredentialsExceptionHandler : IExceptionHandler
	{
		public const string RequestUri = "RequestUri";

		public ProxyCredentialsExceptionHandler()
		{
		}

		public ProxyCredentialsExceptionHandler(NameValueCollection unused)
		{
		}

		/// <summary>
		/// Every path returns the exception it was given. UserCancelException passes through before
		/// its retry flag is cleared. Others get retry turned off, and a proxy 407 also gets
		/// asserts suppressed.
		/// </summary>
		public Exception HandleException(Exception exception, Guid handlingInstanceId)
		{
			if (exception is UserCancelException userCancelException)
			{
				return userCancelException;
			}

			exception.SetRetryOperation(false);

			ProtocolException protocolException = exception as ProtocolException;
			WebException webException = exception as WebException;
			TargetInvocationException tie = exception as TargetInvocationException;

			// The WebException may arrive directly or wrapped one level inside a ProtocolException
			// or TargetInvocationException. Deeper nesting is not examined.
			if (protocolException != null)
			{
				webException = protocolException.InnerException as WebException;
			}
			else if (tie != null)
			{
				webException = tie.InnerException as WebException;
			}

			if (webException == null)
			{
				return exception;
			}

			// Only a protocol error whose message contains "407", proxy authentication required,
			// goes past this point.
			if (webException.Status != WebExceptionStatus.ProtocolError
				|| webException.Message.IndexOf("407", StringComparison.Ordinal) == -1)
			{
				return exception;
			}

			exception.SuppressAssert();
			string wwwAuthenticateHeader;
			if (webException.Response == null)
			{
				wwwAuthenticateHeader = string.Empty;
			}
			else
			{
				wwwAuthenticateHeader = webException.Response.Headers["Proxy-Authenticate"];
			}

			if (!exception.Data.Contains(RequestUri))
			{
				return exception;
			}

			Uri? requestUri = (Uri)exception.Data[RequestUri];
			return exception;
		}
	}
}
