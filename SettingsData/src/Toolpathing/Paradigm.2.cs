/*
 * Serializable holder that pairs a name with its feed types through plain get/set properties.
 */
using System;

namespace SettingsData.Toolpathing
{
	[Serializable]
	public class Paradigm
	{
		string _name;
		FeedTypes _feedTypes;

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		public FeedTypes FeedTypes
		{
			get { return _feedTypes; }
			set { _feedTypes = value; }
		}
	}
}
