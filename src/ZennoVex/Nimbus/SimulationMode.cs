/*
 * How a property behaves in simulation: not simulated, or given a default value by hand.
 */
namespace ZennoVex.Nimbus {
	internal enum SimulationMode
	{
		None,
		Manual
	}
}
