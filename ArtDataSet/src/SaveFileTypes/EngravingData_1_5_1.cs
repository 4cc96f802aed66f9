/*
 * Holds an engraving's strategy; both saving and restoring pass it through the EngravingStrategy
 * constructor that takes an existing strategy.
 */
using System;

namespace ArtDataSet.SaveFileTypes
{
	[Serializable]
	internal class EngravingData_1_5_1
	{
		private SettingsData.Engraving.EngravingStrategy strategy;

		public Engraving RecreateEngraving()
		{
			Engraving engraving = new Engraving();
			engraving.Strategy = new SettingsData.Engraving.EngravingStrategy(strategy);
			return engraving;
		}

		public EngravingData_1_5_1(Engraving engraving)
		{
			strategy = new SettingsData.Engraving.EngravingStrategy(engraving.Strategy);
		}

		public EngravingData_1_5_1()
		{
		}
	}
}
