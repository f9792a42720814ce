/*
 * What the driver knows of the instrument it has opened.
 */
namespace ZennoVex.Nimbus {
	internal sealed class Session
	{
		internal string InstrumentModel
		{
			get;
			set;
		}
	}
}
