/*
 * Exposes cut-ordering and layer-output choices as static properties backed by the application's
 * settings. The ordering getters rebuild their lists from the stored strings. Entries that still
 * match a known tool, layer or ordering value come first in stored order, unmatched entries are
 * dropped, and the remaining valid items are appended. Setters write the given sequence back as a
 * StringCollection. Each descriptions property writes into the same setting as its plain
 * counterpart, so either form can be read back by the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CaldaRen;
using System.Collections.Specialized;
using SettingsData.Toolpathing;
using System.ComponentModel;

namespace SettingsData
{
    public static class Ordering
	{
		public static bool OverrideCutOrder
		{
			get { return global::SettingsData.Properties.Settings.Default.OverrideCutOrder; }
			set { global::SettingsData.Properties.Settings.Default.OverrideCutOrder = value; }
		}

		public static bool OutputSpecificLayers
		{
			get { return global::SettingsData.Properties.Settings.Default.OutputSpecificLayers; }
			set { global::SettingsData.Properties.Settings.Default.OutputSpecificLayers = value; }
		}

		/// <summary>
		/// Returns a fresh copy, so adding to the returned list changes nothing until the list is
		/// assigned back. A missing setting yields an empty list.
		/// </summary>
		public static List< string > OutputLayerList
		{
			get
			{
				List< string > ldr = new List<string>();
				StringCollection str = global::SettingsData.Properties.Settings.Default.OutputLayerList;
				if ( str != null )
				{
					foreach ( string s in str )
						ldr.Add( s );
				}
				return ldr;
			}
			set
			{
				StringCollection str = new StringCollection();
				foreach ( string s in value )
					str.Add( s );
				global::SettingsData.Properties.Settings.Default.OutputLayerList = str;
			}
		}

        /// <summary>
        /// Stored entries may be enum names or Description texts. Each recognized entry moves to
        /// the front in stored order, and values never stored follow in the order Enum.GetValues
        /// gives them. Example: with values A, B, C and stored entries ["B", C's description], the
        /// result is [B, C, A].
        /// </summary>
        public static OutputOrderingEnum[] OuputOrderingPreferences
        {
            get
            {
                OutputOrderingEnum[] pref = ( OutputOrderingEnum[] )Enum.GetValues( typeof( OutputOrderingEnum ) );
                OrderedDictionary<OutputOrderingEnum, string> lst = new OrderedDictionary<OutputOrderingEnum, string>();

                foreach ( OutputOrderingEnum p in pref )
                {
				// The DescriptionAttribute text replaces the enum name when present, so the map
				// holds the text shown to the user.
				string description = p.ToString();

				object[] attributes = typeof(OutputOrderingEnum).GetField(description).GetCustomAttributes(false);
				foreach (Attribute attribute in attributes)
				{
					DescriptionAttribute da = attribute as DescriptionAttribute;

					if (da != null)
					{
						description = da.Description;
					}
				}

				    lst.Add(p, description);

                }

                StringCollection str = global::SettingsData.Properties.Settings.Default.CutOrderPreference;
                List<OutputOrderingEnum> val = new List<OutputOrderingEnum>();

                if ( str != null )
                {
                    foreach ( string s in str )
                    {
                        try
                        {
                            // Enum.Parse throws ArgumentException when s is a description rather
                            // than a name. That case is then matched against the description map
                            // below.
                            OutputOrderingEnum oo = ( OutputOrderingEnum )Enum.Parse( typeof( OutputOrderingEnum ), s );
                            lst.Remove( oo );
                            val.Add( oo );
						}
						catch ( ArgumentNullException )
						{
						}
						catch ( ArgumentException )
						{
							foreach ( KeyValuePair<OutputOrderingEnum, string> kvp in lst )
							{
								if ( kvp.Value == s )
								{
									lst.Remove( kvp.Key );
									val.Add( kvp.Key );
									break;
								}
							}
                        }
                    }
                }

                // Values that matched no stored entry are appended after the stored ones.
                val.AddRange( lst.Keys );

                return val.ToArray();
            }
            set
            {
                StringCollection str = new StringCollection();
                foreach ( OutputOrderingEnum o in value )
                    str.Add( o.ToString() );
                global::SettingsData.Properties.Settings.Default.CutOrderPreference = str;
            }
        }

		/// <summary>
		/// Same reconciliation as OuputOrderingPreferences, but returns display texts. Its setter
		/// stores those texts, and both getters match them back through the description lookup.
		/// </summary>
		public static string[] OuputOrderingPreferenceDescriptions
		{
			get
			{
				OutputOrderingEnum[] pref = (OutputOrderingEnum[])Enum.GetValues(typeof(OutputOrderingEnum));
				OrderedDictionary<OutputOrderingEnum, string> lst = new OrderedDictionary<OutputOrderingEnum, string>();

				foreach (OutputOrderingEnum p in pref)
				{
					string description = p.ToString();

					object[] attributes = typeof(OutputOrderingEnum).GetField(description).GetCustomAttributes(false);
					foreach (Attribute attribute in attributes)
					{
						DescriptionAttribute da = attribute as DescriptionAttribute;

						if (da != null)
						{
							description = da.Description;
						}
					}

					lst.Add(p, description);

				}

				StringCollection str = global::SettingsData.Properties.Settings.Default.CutOrderPreference;
				List<string> val = new List<string>();

				if (str != null)
				{
					foreach (string s in str)
					{
						try
						{
							OutputOrderingEnum oo = (OutputOrderingEnum)Enum.Parse(typeof(OutputOrderingEnum), s);
							// The description is read before the key is removed, because the
							// lookup needs the entry.
							val.Add(lst[oo]);
							lst.Remove(oo);
						}
						catch (ArgumentNullException)
						{
						}
						catch (ArgumentException)
						{
							foreach (KeyValuePair<OutputOrderingEnum, string> kvp in lst)
							{
								if (kvp.Value == s)
								{
									val.Add(kvp.Value);
									lst.Remove(kvp.Key);
									break;
								}
							}
						}
					}
				}

				val.AddRange(lst.Values);

				return val.ToArray();
			}
			set
			{
				StringCollection str = new StringCollection();
				foreach (string o in value)
					str.Add(o);
				global::SettingsData.Properties.Settings.Default.CutOrderPreference = str;
			}
		}

		/// <summary>
		/// Tool numbers come from the tool changer map. Stored numbers keep their order while that
		/// tool still exists, and the rest follow in ascending order. Example: stored ["5", "x",
		/// "2"] with tools 1, 2, 5, 7 gives [5, 2, 1, 7].
		/// </summary>
		public static int[] ToolNumberOrdering
		{
			get
			{
				IDictionary< int, ToolChangerType > tcs = ToolChangerType.GetToolChanger();
				List< int > ldr = new List<int>();
				StringCollection str = global::SettingsData.Properties.Settings.Default.ToolOrdering;
				if ( str != null )
				{
					foreach ( string s in str )
					{
						try
						{
							int num = int.Parse( s );
							if ( tcs.ContainsKey( num ) )
							{
								ldr.Add( num );
								// Removing matched tools keeps a number stored twice from
								// appearing twice and leaves only unlisted tools for the sorted
								// tail.
								tcs.Remove( num );
							}
						}
						catch ( Exception e )
						{
							// Only parse failures are skipped; any other exception propagates.
							if ( !( e is ArgumentNullException || e is FormatException || e is OverflowException ) )
								throw;
						}
					}
				}
				List< int > lstv = new List< int >( tcs.Keys );
				lstv.Sort();
				ldr.AddRange( lstv );
				return ldr.ToArray();
			}
			set
			{
				StringCollection str = new StringCollection();
				foreach ( int i in value )
					str.Add( i.ToString() );
				global::SettingsData.Properties.Settings.Default.ToolOrdering = str;
			}
		}

		public static string[] ToolNumberOrderingDescriptions
		{
			get
			{
				List< string > lst = new List< string >();
				IDictionary< int, ToolChangerType > tcs = ToolChangerType.GetToolChanger();
				foreach ( int num in ToolNumberOrdering )
				{
					// The display form is number, colon, space and tool name, such as "3: Drill",
					// and the setter relies on that colon.
					lst.Add( num + ": " + tcs[ num ].ToolName );
				}
				return lst.ToArray();
			}
			set
			{
				StringCollection str = new StringCollection();
				foreach ( string s in value )
				{
					// Keeps the text before the first colon, so "3: Drill" stores "3". Each string
					// must contain a colon, or Substring throws.
					str.Add( s.Substring( 0, s.IndexOf( ':' ) ) );
				}
				global::SettingsData.Properties.Settings.Default.ToolOrdering = str;
			}
		}

		/// <summary>
		/// Stored layer names found in the current job come first in stored order, and unstored job
		/// layers follow in the order GetJobLayers returns them. Names of layers no longer in the
		/// job are dropped.
		/// </summary>
		public static string[] LayerOrdering
		{
			get
			{
				IList< string > thelst = Globals.GetJobLayers();
				List< string > ldr = new List<string>();
				StringCollection str = global::SettingsData.Properties.Settings.Default.LayerOrdering;
				if ( str != null )
				{
					foreach ( string layer in str )
					{
						string s = layer;
						if ( thelst.Contains( s ) )
						{
							ldr.Add( s );
							// Removing the matched name keeps it from being appended again in the
							// tail.
							thelst.Remove( s );
						}
					}
				}
				List< string > lstv = new List< string >( thelst );
				ldr.AddRange( lstv );
				return ldr.ToArray();
			}
			set
			{
				StringCollection str = new StringCollection();
				foreach ( string s in value )
					str.Add( s );
				global::SettingsData.Properties.Settings.Default.LayerOrdering = str;
			}
		}
	}
}
