/*
 * Builds the exceptions that the framework's conventions call for.
 */
using System;

namespace ZennoVex.Nimbus {
	internal static class ErrorService
	{
		internal static global::System.Exception UnexpectedResponse(string message)
		{
			return new global::Ivi.Driver.UnexpectedResponseException(message);
		}
	}
}
