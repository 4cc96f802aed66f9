/*
 * Copies and blends settings objects through reflection. RecursiveCopy walks the target's public
 * writable properties and pulls same-named values from the source. It assigns simple values
 * directly and sends everything else through DeepCopy, which clones by a BinaryFormatter round
 * trip through memory. InterpolateObject starts from a clone of the later sample. For each
 * property or field marked with InterpolateAttribute, it blends four neighbouring samples with
 * CubicInterpolate, recursing into reference-typed members. Members are found by name and
 * attribute at run time, so what gets copied or blended depends on those rather than on
 * compile-time types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Xml.Serialization;

namespace SettingsData
{
	public class ObjectMethods 
	{
		/// <summary>
		/// Excludes a property when any of its own or inherited attributes is ReadOnly(true),
		/// XmlIgnore or NonSerialized. A ReadOnly(false) attribute does not exclude it, and a
		/// property with none of these is copyable.
		/// </summary>
		public static bool IsCopyable( PropertyInfo prop )
		{
			object[] atts = prop.GetCustomAttributes( true );
			foreach ( object att in atts )
			{
				if ( att is ReadOnlyAttribute && ( ( ReadOnlyAttribute )att ).IsReadOnly )
					return false;
				if ( att is XmlIgnoreAttribute )
					return false;
				if ( att is NonSerializedAttribute )
					return false;
			}

			return true;
		}

		public static void RecursiveCopy( object Target, object Source )
		{
			RecursiveCopy( Target, Source, false );
		}

		/// <summary>
		/// With ignoreAttributes set, IsCopyable is skipped and every writable property with a
		/// readable namesake on the source is copied. Source and target may be different types
		/// because matching is by name only. A type mismatch shows up as an exception from
		/// SetValue, which the catch below handles.
		/// </summary>
		public static void RecursiveCopy( object Target, object Source, bool ignoreAttributes )
		{
			Type t = Target.GetType();
			Type s = Source.GetType();
			foreach ( PropertyInfo p in t.GetProperties( BindingFlags.Instance | BindingFlags.Public ) )
			{
				try
				{
					if ( !p.CanWrite )
						continue;

					if ( !ignoreAttributes && !IsCopyable( p ) )
						continue;

					// find our property in source
					PropertyInfo prop = s.GetProperty( p.Name, BindingFlags.Instance | BindingFlags.Public );
					if ( prop == null || !prop.CanRead )
						continue;

					object sourceValue = prop.GetValue( Source, null );
					// A null source value leaves the target's current value in place rather than
					// clearing it.
					if ( sourceValue == null )
					{
						continue;
					}

					// int, double, string, bool and enums are immutable, so sharing the instance
					// is enough. Every other type, including other value types, goes through
					// DeepCopy so target and source do not share mutable objects.
					if ( p.PropertyType == typeof( int ) || p.PropertyType == typeof( double ) || p.PropertyType == typeof( string ) || p.PropertyType == typeof( bool ) || p.PropertyType.IsEnum )
					{
						p.SetValue( Target, sourceValue, null );
					}
					else
					{
						object sourceCopy = DeepCopy( sourceValue );
						// DeepCopy returns null when serialization fails, for example for a type
						// not marked Serializable. In that case the target keeps its old value.
						if ( sourceCopy != null )
							p.SetValue( Target, sourceCopy, null );
					}


				}
				catch ( Exception )
				{
					// A failure on one property is caught here, so the loop still goes on to the
					// remaining properties.
					System.Diagnostics.Debugger.Break();
				}
			}
		}

		/// <summary>
		/// Clones the whole object graph by serializing into memory and reading it back, so every
		/// object reached must be serializable. Unlike the object overload, this one lets any
		/// serialization exception reach the caller.
		/// </summary>
		public static T DeepCopy<T>( T other )
		{
			using ( MemoryStream ms = new MemoryStream() )
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize( ms, other );
				// Rewinds the stream so Deserialize starts at the first byte that Serialize wrote.
				ms.Position = 0;
				return ( T )formatter.Deserialize( ms );
			}
		}

		/// <summary>
		/// Same round trip as the generic overload, except that a SerializationException yields
		/// null. Callers test for null to fall back, while other exceptions still propagate.
		/// </summary>
		public static object DeepCopy( object other )
		{
			try
			{
				using ( MemoryStream ms = new MemoryStream() )
				{
					BinaryFormatter formatter = new BinaryFormatter();
					formatter.Serialize( ms, other );
					ms.Position = 0;
					return formatter.Deserialize( ms );
				}
			}
			catch ( SerializationException )
			{
				System.Diagnostics.Debugger.Break();
			}
			return null;
		}

        /// <summary>
        /// Returns a value between prev and next at position scale, with prevprev and nextnext as
        /// the outer points of a cubic curve. At least one of the four samples must be non-null,
        /// because the member list comes from the first non-null one. Names in specificVals limit
        /// which members are blended, and the same names are applied again inside nested objects.
        /// </summary>
        public static object InterpolateObject( object prev, object next, object prevprev, object nextnext, double scale, params string[] specificVals )
        {
            object aelement = prev ?? next ?? prevprev ?? nextnext;
            Type aobjectType = aelement.GetType();
            object bnext = next ?? nextnext ?? prev ?? prevprev;
            // The result starts as a clone of next, or of the first non-null fallback, so members
            // that are not interpolated keep that sample's values.
            object b = DeepCopy( bnext );
            // When serialization cannot clone the sample, a shallow MemberwiseClone is used
            // instead, and reference members of the result are then shared with bnext.
            if ( b == null )
                b = typeof( object ).GetMethod( "MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( bnext, null );

            // use a for loop through the properties.  When we find one we have to interpolate (using the attribute flag), do the interpolation
            PropertyInfo[] proparr = null;
            if ( specificVals.Length > 0 )
            {
                var templist = new List<PropertyInfo>();
                foreach ( string specval in specificVals )
                {
                    // Names that match no instance property, public or not, are dropped without
                    // error.
                    PropertyInfo specprop = aobjectType.GetProperty( specval, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy );
                    if ( specprop != null )
                        templist.Add( specprop );
                }
                proparr = templist.ToArray();
            }
            else
                proparr = aobjectType.GetProperties( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy );

            foreach ( PropertyInfo pi in proparr )
            {
                if ( pi == null )
                    continue;
                // Only double, int, float and reference types pass this filter. Other value types,
                // such as decimal or structs, keep the cloned value.
                if ( pi.PropertyType != typeof( double ) && pi.PropertyType != typeof( int ) && pi.PropertyType != typeof( float ) && !pi.PropertyType.IsClass )
                    continue;
                object[] atts = pi.GetCustomAttributes( typeof( InterpolateAttribute ), true );
                if ( atts == null || atts.Length == 0 )
                    continue;

                object aval = null;
                object bval = null;
                object prevval = null;
                object nextval = null;

                if ( next != null )
                    bval = pi.GetValue( next, null );
                if ( prev != null )
                    aval = pi.GetValue( prev, null );
                if ( prevprev != null )
                    prevval = pi.GetValue( prevprev, null );
                if ( nextnext != null )
                    nextval = pi.GetValue( nextnext, null );

                // A member that is null in all four samples stays as cloned.
                if ( aval == null && prevval == null && bval == null && nextval == null )
                    continue;

                // Fills missing samples from their neighbours until all four are set, and one
                // non-null value is enough for the loop to finish. For example, with only prev and
                // next given, prevval becomes aval and nextval becomes bval, so the curve repeats
                // its end points.
                while ( aval == null || prevval == null || bval == null || nextval == null )
                {
                    if ( bval == null )
                        bval = nextval ?? aval;
                    if ( aval == null )
                        aval = prevval ?? bval;
                    if ( prevval == null )
                        prevval = aval;
                    if ( nextval == null )
                        nextval = bval;
                }

                // Reference-typed members are blended member by member through recursion, with the
                // four fetched values as the new samples.
                if ( pi.PropertyType.IsClass )
                    pi.SetValue( b, InterpolateObject( aval, bval, prevval, nextval, scale, specificVals ), null );
                else
                {
                    // we assume that the only relevant value here is double.  Other options are handled above
                    double res = CubicInterpolate( Convert.ToDouble( prevval ), Convert.ToDouble( aval ), Convert.ToDouble( bval ), Convert.ToDouble( nextval ), scale );
                    // For int members Convert.ChangeType rounds to nearest with ties to even, so
                    // 2.5 becomes 2. Float members are narrowed from the double result.
                    pi.SetValue( b, Convert.ChangeType( res, pi.PropertyType ), null );
                }
            }

            // do the same thing for all the fields
            FieldInfo[] fieldArr = null;
            if ( specificVals.Length > 0 )
            {
                var templist = new List<FieldInfo>();
                foreach ( string specval in specificVals )
                {
                    FieldInfo specfield = aobjectType.GetField( specval, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy );
                    if ( specfield != null )
                        templist.Add( specfield );
                }
                fieldArr = templist.ToArray();
            }
            else
                fieldArr = aobjectType.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy );

            // Repeats the property pass for fields, with the same type filter, attribute check,
            // null filling and recursion.
            foreach ( FieldInfo fi in fieldArr )
            {
                if ( fi == null )
                    continue;
                if ( fi.FieldType != typeof( double ) && fi.FieldType != typeof( int ) && fi.FieldType != typeof( float ) && !fi.FieldType.IsClass )
                    continue;
                object[] atts = fi.GetCustomAttributes( typeof( InterpolateAttribute ), true );
                if ( atts == null || atts.Length == 0 )
                    continue;

                object aval = null;
                object bval = null;
                object prevval = null;
                object nextval = null;

                if ( next != null )
                    bval = fi.GetValue( next );
                if ( prev != null )
                    aval = fi.GetValue( prev );
                if ( prevprev != null )
                    prevval = fi.GetValue( prevprev );
                if ( nextnext != null )
                    nextval = fi.GetValue( nextnext );

                if ( aval == null && prevval == null && bval == null && nextval == null )
                    continue;

                while ( aval == null || prevval == null || bval == null || nextval == null )
                {
                    if ( bval == null )
                        bval = nextval ?? aval;
                    if ( aval == null )
                        aval = prevval ?? bval;
                    if ( prevval == null )
                        prevval = aval;
                    if ( nextval == null )
                        nextval = bval;
                }

                if ( fi.FieldType.IsClass )
                    fi.SetValue( b, InterpolateObject( aval, bval, prevval, nextval, scale, specificVals ) );
                else
                {
                    // we assume that the only relevant value here is double.  Other options are handled above
                    double res = CubicInterpolate( Convert.ToDouble( prevval ), Convert.ToDouble( aval ), Convert.ToDouble( bval ), Convert.ToDouble( nextval ), scale );
                    fi.SetValue( b, Convert.ChangeType( res, fi.FieldType ) );
                }
            }

            return b;
        }

        /// <summary>
        /// Evaluates a cubic that gives y1 at mu = 0 and y2 at mu = 1, with y0 and y3 only shaping
        /// the curve between them. Values of mu outside 0 to 1 extrapolate. Example: y0 to y3 = 0,
        /// 1, 2, 3 and mu = 0.5 give a0 = 2, a1 = -3, a2 = 2, a3 = 1, so the result is 0.25 - 0.75
        /// + 1 + 1 = 1.5.
        /// </summary>
        private static double CubicInterpolate( double y0, double y1, double y2, double y3, double mu )
        {
            double mu2 = mu * mu;
            double a0 = y3 - y2 - y0 + y1;
            double a1 = y0 - y1 - a0;
            double a2 = y2 - y0;
            double a3 = y1;
            return a0 * mu * mu2 + a1 * mu2 + a2 * mu + a3;
        }
    }
}
