/*
 * The framework's messages.
 */
namespace ZennoVex.Nimbus {
	internal static class NclResources
	{
		/// <summary>
		/// A compile-time constant; every caller that uses it gets this exact text.
		/// </summary>
		internal const string SimulationDefaultValueShouldBeSpecified = "A simulation mode other than None needs a Default value.";
	}
}
