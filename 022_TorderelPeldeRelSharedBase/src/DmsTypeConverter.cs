/*
 * Converts a value to another type by trying a fixed chain of steps until one reports success: a
 * table of custom converters (only string to bool), the TypeDescriptor converter of the value's
 * type, Nullable<T> wrapping, enum parsing and finally Convert.ChangeType. A generic variant and
 * an object/Type variant run the same chain. Each step reports through an out flag, and the first
 * step that sets it wins. Failures inside a step are logged through DmsRecorder instead of thrown,
 * so an unconvertible value ends as the target's default or null. The nullable step calls back
 * into ConvertTo for the underlying type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;

using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;


namespace Torderel.PeldeRel.Shared.Base
{

	/// <summary>
  /// TypeConverter: Converts one instance to another type
  /// </summary>
  [DmsService( typeof( IDmsTypeConverter ) )]
	public sealed class DmsTypeConverter : IDmsTypeConverter
	{

		/// <summary>
		/// Backing field of CustomConverters, built on first use.
		/// </summary>
		private IDictionary<String, CustomConversionFunc> _customConverters;


		/// <summary>Delegate for doing implicit conversions that do NOT have a default</summary>
		/// <param name="source">The instance to convert</param>
		/// <param name="conversionDone">True if the convertion succeeded</param>
		private delegate object CustomConversionFunc ( object source, out bool conversionDone );

		#region IDmsTypeConverter Implementation

		/// <summary>
		/// Converts an instance to a new type
		/// </summary>
		public TResult ConvertTo< TSource, TResult > ( TSource instance )
		{
		  TResult result = default( TResult );

		  // The default of TSource is never converted: null, 0 or false return default(TResult),
		  // so ConvertTo<int, string>(0) gives null, not "0".
		  if ( !Object.Equals( instance, default( TSource ) ) )
		  {
		    Boolean conversionDone;

		    // The custom table runs first so that words such as "Ja" reach bool before
		    // Convert.ChangeType, which would reject them with a FormatException.
		    result = this.ConvertWithCustomConverter< TSource, TResult >( instance, out conversionDone );

		    if ( !conversionDone )
		    {
		      result = this.ConvertWithTypeConverter< TSource, TResult >( instance, out conversionDone );
		    }

		    // Only the short name is compared; Nullable<Int32> and Nullable<DateTime> both have
		    // the Name "Nullable`1".
		    if ( !conversionDone && typeof ( TResult ).Name == typeof ( Nullable< > ).Name )
		    {
		      result = this.ConvertWithNullableConverter< TSource, TResult >( instance, out conversionDone );
		    }

		    if ( !conversionDone && typeof ( TResult ).IsEnum )
		    {
		      result = this.ConvertWithEnumConverter< TSource, TResult >( instance, out conversionDone );
		    }

		    if ( !conversionDone )
		    {
		      // This is the last step; if it fails too, default(TResult) is returned and no
		      // exception leaves the method.
		      result = this.ConvertWithStandardConverter< TSource, TResult >( instance, out conversionDone );
		    }
		  }

		  return result;
		}

		/// <summary>
		/// Converts an instance to a new type
		/// </summary>
		/// <param name="sourceInstance">The instance to convert</param>
		/// <param name="destination">The type of the destination</param>
		/// <returns>The converted value</returns>
		public object ConvertTo( object sourceInstance, Type destination )
		{
		  Object result = null;

		  // Here only null skips the chain, so 0 and false are converted, unlike in the generic
		  // variant. A null destination throws ArgumentNullException from MakeConverterKey.
		  if ( sourceInstance != null )
		  {
		    Boolean conversionDone;

		    result = ConvertWithCustomConverter( sourceInstance, destination, out conversionDone );

		    if ( !conversionDone )
		    {
		      result = ConvertWithTypeConverter( sourceInstance, destination, out conversionDone );
		    }

		    if ( !conversionDone && destination.Name == typeof ( Nullable< > ).Name )
		    {
		      result = ConvertWithNullableConverter( sourceInstance, destination, out conversionDone );
		    }

		    if ( !conversionDone && destination.IsEnum )
		    {
		      result = ConvertWithEnumConverter( sourceInstance, destination, out conversionDone );
		    }

		    if ( !conversionDone )
		    {
		      result = ConvertWithStandardConverter( sourceInstance, destination, out conversionDone );
		    }
		  }

		  return result;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Provides a store for all custom conversion functions that exist in the current context
		/// </summary>
		private IDictionary<String, CustomConversionFunc> CustomConverters
		{
			get
			{
				// EnsureInitialized publishes a single dictionary even when threads race. The
				// table holds only the string-to-bool entry.
				if ( _customConverters == null )
				{
				  LazyInitializer.EnsureInitialized( ref _customConverters, () => new Dictionary< String, CustomConversionFunc >
				                                                                 {
				                                                                   { MakeConverterKey( typeof ( string ), typeof ( bool ) ), ConvertFromStringToBool }
				                                                                 } );
				}
				return _customConverters;
			}
		}

		#endregion

		#region Methods

		private String MakeConverterKey( Type from, Type to )
		{
		  if ( from == null )
		  {
		    throw new ArgumentNullException( "from", "the from-type is <null>" );
		  }

		  if ( to == null )
		  {
		    throw new ArgumentNullException( "to", "the to-type is <null>" );
		  }

		  // Keys use Type.Name without the namespace, e.g. "String_Boolean". A target of bool? is
		  // keyed "String_Nullable`1", so it never reaches the bool converter.
		  return String.Format( CultureInfo.CurrentCulture, "{0}_{1}", from.Name, to.Name );
		}

	  private TResult ConvertWithTypeConverter< TSource, TResult >( TSource instance, out Boolean conversionDone )
		{
		  TResult result = default( TResult );

		  conversionDone = false;

		  // get the typeconverter for the given instance.
		  var converter = TypeDescriptor.GetConverter( instance );

		  // can the converter convert the given instance to the given type?
		  if ( converter.CanConvertTo( typeof( TResult ) ) )
		  {
		    // A converter can report support and still throw; the error is logged, conversionDone
		    // stays false and the chain moves on.
		    try
		    {
		      // convert the instance to the type.
		      result = ( TResult )converter.ConvertTo( instance, typeof( TResult ) );

		      conversionDone = true;
		    }
		    catch ( Exception ex )
		    {
		      DmsRecorder.RecordError( TypeConverterModule.ConvertWithTypeConverter, ex );
		    }
		  }

		  return result;
		}

	  /// <summary>
	  /// Mirrors the generic TypeConverter step for a type known only at run time; it returns null
	  /// when nothing converted.
	  /// </summary>
	  private Object ConvertWithTypeConverter( Object instance, Type destinationType, out Boolean conversionDone )
	  {
	    Object result = null;

	    conversionDone = false;

	    // get the typeconverter for the given instance.
	    var converter = TypeDescriptor.GetConverter( instance );

	    // can the converter convert the given instance to the given type?
	    if ( converter.CanConvertTo( destinationType ) )
	    {
	      try
	      {
	        // convert the instance to the type.
	        result = converter.ConvertTo( instance, destinationType );

	        conversionDone = true;
	      }
	      catch ( Exception ex )
	      {
	        DmsRecorder.RecordError( TypeConverterModule.ConvertWithTypeConverter, ex );
	      }
	    }

	    return result;
	  }

	  private TResult ConvertWithStandardConverter< TSource, TResult >( TSource instance, out Boolean conversionDone )
		{
		  TResult result = default( TResult );

		  conversionDone = false;

		  try
		  {
		    // This needs an IConvertible source and a supported target. A failure such as "abc" to
		    // Int32 is logged at InformationDev, and default(TResult) is returned.
		    result = ( TResult )Convert.ChangeType( instance, typeof( TResult ) );

		    conversionDone = true;
		  }
		  catch ( Exception ex )
		  {
		    DmsRecorder.Record( Reasons.InformationDev, TypeConverterModule.ConvertWithStandardConverter, ex.Message );
		  }

		  return result;
		}

	  /// <summary>
	  /// Object variant of the last step, with extra handling for DBNull and empty strings.
	  /// </summary>
	  private Object ConvertWithStandardConverter( Object instance, Type destinationType, out Boolean conversionDone )
	  {
	    Object result = null;

	    conversionDone = false;

	    try
	    {
	      Type instanceType = null;
	      if ( instance != null )
	      {
	        instanceType = instance.GetType();
	      }

	      // DBNull is never converted: result stays null and conversionDone stays false.
	      if ( instanceType != typeof( DBNull ) )
	      {
	        try
	        {
	          result = Convert.ChangeType( instance, destinationType );
	        }
	        catch ( FormatException )
	        {
	          // Only an empty string recovers from a FormatException. Any other failure goes to
	          // the outer catch, is logged, and leaves conversionDone false.
	          if ( instance is string )
	          {
	            if ( string.IsNullOrEmpty( instance as string ) )
	            {
	              if ( destinationType.IsValueType )
	              {
	                // An empty string becomes zero of the value type, e.g. "" to Int32 gives 0 and
	                // to Double gives 0.0. A value type that an Int32 cannot be changed into, such
	                // as DateTime, fails and is caught by the outer catch.
	                result = Convert.ChangeType( 0, destinationType );
	              }
	              else
	              {
	                // A reference target gets null here, and conversionDone is still set.
	                result = Convert.ChangeType( null, destinationType );
	              }
	            }
	            else
	            {
	              throw;
	            }
	          }
	          else
	          {
	            throw;
	          }
	        }

	        conversionDone = true;
	      }
	    }
	    catch ( Exception ex )
	    {
	      DmsRecorder.Record( Reasons.InformationDev, TypeConverterModule.ConvertWithStandardConverter, ex.Message );
	    }

	    return result;
	  }

	  private TResult ConvertWithCustomConverter< TSource, TResult >( TSource instance, out Boolean conversionDone )
		{
		  TResult result = default( TResult );

		  conversionDone = false;

		  // instance is not null here because ConvertTo filters out defaults first. The key uses
		  // the runtime type, so ConvertTo<object, bool>("Ja") still finds String_Boolean.
		  var converterKey = MakeConverterKey( instance.GetType(), typeof ( TResult ) );

		  if ( CustomConverters.ContainsKey( converterKey ) )
	    {
	      result = ( TResult )CustomConverters[converterKey].Invoke( instance, out conversionDone );
	    }

		  return result;
		}

	  private Object ConvertWithCustomConverter( Object instance, Type destinationType, out Boolean conversionDone )
	  {
	    Object result = null;

	    conversionDone = false;

	    var converterKey = MakeConverterKey( instance.GetType(), destinationType );

	    if ( CustomConverters.ContainsKey( converterKey ) )
	    {
	      result = CustomConverters[converterKey].Invoke( instance, out conversionDone );
	    }

	    return result;
	  }


		#region CustomConverter: Type to Type

		/// <summary>
		/// When converting from string to bool the 'trueValue' might be anything.
		/// 
		/// The words ja-nein, yes-no, 1-0, j-n, wahr-falsch are used.
		/// </summary>
		/// <param name="source">The value to convert</param>
		/// <param name="conversionDone">Flags if the conversion was executed</param>
		/// <returns>The converted value</returns>
		private Object ConvertFromStringToBool( Object source, out Boolean conversionDone )
		{
		  var result = false;

		  String[] arrTrueVals = 
		    { 
		      "Ja", "Yes", "1", "J", "Wahr"
		    };

		  String[] arrFalseVals = 
		    { 
		      "Nein", "No", "0", "N", "Falsch"
		    };

		  conversionDone = false;

		  var stringValue = source as string;

		  // A null, empty or non-string source leaves conversionDone false, so the chain goes on.
		  if ( !String.IsNullOrEmpty( stringValue ) )
		  {
		    using ( var scope = DmsRecorder.RecordScope( Reasons.InformationDev, TypeConverterModule.ConvertFromStringToBool, stringValue ) )
		    {
		      // Matching is on whole words, ordinal and case-insensitive: "yes" and "JA" give
		      // true, and "nein" gives false with conversionDone set. " yes" or "True" match
		      // nothing here; "True" then reaches Convert.ChangeType, which yields true.
		      if ( arrTrueVals.Where( trueValue => String.Equals( stringValue, trueValue, StringComparison.OrdinalIgnoreCase ) ).Any() )
		      {
		        result = true;

		        conversionDone = true;
		      }
		      else if ( arrFalseVals.Where( falseValue => String.Equals( stringValue, falseValue, StringComparison.OrdinalIgnoreCase ) ).Any() )
		      {
		        conversionDone = true;
		      }

		      // The outcome is logged in the scope, also when nothing matched.
		      scope.RecordInformation( "result: {0} | conversionDone: {1}", result, conversionDone );
		    }
		  }

		  return result;
		}

		#endregion

		#region CustomConverter: Enum to Type

		/// <summary>
		/// Converts a value into en enum value.
		/// The value can originate from string or int.
		/// </summary>
		/// <typeparam name="TSource">Type of value to convert</typeparam>
		/// <typeparam name="TResult">Type of result to </typeparam>
		/// <param name="instance">The value to convert</param>
		/// <param name="conversionDone">Flags if the conversion was executed</param>
		/// <returns>The converted value</returns>
	  private TResult ConvertWithEnumConverter< TSource, TResult >( TSource instance, out Boolean conversionDone )
		{
		  TResult result = default( TResult );

		  conversionDone = false;

		  // is the instance not default instance?
		  if ( !Object.Equals( instance, default( TSource ) ) )
		  {
		    using ( var scope = DmsRecorder.RecordScope( Reasons.InformationDev, TypeConverterModule.ConvertWithEnumConverter, instance.ToString() ) )
		    {
		      if ( instance is string )
		      {
		        var stringValue = instance as string;

		        try
		        {
		          // Case is ignored and numeric strings are also accepted, so "red" and "1" both
		          // work. A number that names no member is still accepted.
		          result = ( TResult )Enum.Parse( typeof ( TResult ), stringValue, true );

		          conversionDone = true;
		        }
		        catch ( Exception ex )
		        {
							scope.RecordInformation( ex.Message );
		        }
		      }
		      else
		      {
		        try
		        {
		          // Integral values map by number even when no member is defined, e.g. 7. A Double
		          // or other non-integral type throws, is logged, and leaves conversionDone false.
		          result = ( TResult )Enum.ToObject( typeof ( TResult ), instance );
		          conversionDone = true;
		        }
		        catch ( Exception ex )
		        {
							scope.RecordInformation( ex.Message );
		        }
		      }

		      // When nothing converted, this records default(TResult), the value 0.
		      scope.SetScopeReturnValue( result.ToString() );
		    }
		  }

		  return result;
		}

	  /// <summary>
	  /// Object variant of the enum step, used by the non-generic ConvertTo and, through it, by the
	  /// nullable fallback.
	  /// </summary>
	  private Object ConvertWithEnumConverter( Object instance, Type destinationType, out Boolean conversionDone )
	  {
	    Object result = null;

	    conversionDone = false;

	    if ( instance != null && destinationType.IsEnum )
	    {
	      using ( var scope = DmsRecorder.RecordScope( Reasons.InformationDev, TypeConverterModule.ConvertWithEnumConverter, instance.ToString() ) )
	      {
	        Int32 intVal;
	        try
	        {
	        // This variant accepts only defined members. A string that names no member but holds a
	        // number, e.g. "1", is replaced by the Int32 1 before the check.
	        if ( !Enum.IsDefined( destinationType, instance ) && ( instance is string ) && Int32.TryParse( instance as string, out intVal ) )
	        {
	          // the instance is a string and could be parsed into an integer value.
	          instance = intVal;
	        }

	        // IsDefined matches names case-sensitively, so "red" fails for a member Red, and null
	        // comes back with conversionDone false.
	        if ( Enum.IsDefined( destinationType, instance ) )
	        {
	          if ( instance is string )
	          {
	            var stringValue = instance as string;

	            try
	            {
	              // Parsed with case kept, matching the check above.
	              result = Enum.Parse( destinationType, stringValue );

	              conversionDone = true;
	            }
	            catch ( Exception ex )
	            {
		              scope.RecordInformation(ex.Message);
	            }
	          }
	          else
	          {
	            try
	            {
	              // A defined number maps to its member, e.g. 1 to Red when Red = 1.
	              result = Enum.ToObject( destinationType, instance );
	              conversionDone = true;
	            }
	            catch ( Exception ex )
	            {
		              scope.RecordInformation(ex.Message);
	            }
	          }
	        }
	        }
	        catch ( Exception ex )
	        {
	          scope.RecordInformation( ex.Message );
	        }

					// Logs "<null>" when no member matched.
					scope.SetScopeReturnValue( ( result != null ? result.ToString() : "<null>" ) );
	      }
	    }

	    return result;
	  }

		#endregion

		#region CustomConverter: Convert to <Nullable> type

		private TResult ConvertWithNullableConverter< TSource, TResult >( TSource instance, out Boolean conversionDone )
		{
			TResult result = default( TResult );

			conversionDone = false;

			try
			{
				// Wraps the object variant. A failed conversion gives null, which casts to a null
				// Nullable; a failing cast is logged and default(TResult) is returned.
				result = ( TResult )ConvertWithNullableConverter( instance, typeof ( TResult ), out conversionDone );
			}
			catch ( Exception ex )
			{
				DmsRecorder.RecordError( TypeConverterModule.ConvertWithNullableConverter, ex );
			}

			return result;
		}

	  private Object ConvertWithNullableConverter( Object sourceInstance, Type destination, out Boolean conversionDone )
	  {
	    Object result = null;

	    conversionDone = false;

	    // A null source, a DBNull source or a null destination leaves conversionDone false.
	    if ( sourceInstance != null && ( destination != null ) && ( sourceInstance.GetType() != typeof ( DBNull ) ) )
	    {
	      // The direct route works when the source already has the underlying type: Activator
	      // builds Nullable<Int32> from 5 and returns it boxed as the Int32 5.
	      using ( var scope = DmsRecorder.RecordScope( Reasons.Information, TypeConverterModule.ConvertWithNullableConverter, sourceInstance.ToString() ) )
	      {
	        // first: attempt to convert the souce instance directly to the Nullable<TDetination>
	        try
	        {
	          // e.g: source is 'Int32' and destination is 'Nullable<Int32>' -> conversionValue is 'Nullable<Int32>'
	          result = Activator.CreateInstance( destination, sourceInstance );
	        }
	        catch ( Exception ex )
	        {
							scope.RecordInformation( ex.Message );

	          // second: attempt to convert the source instance to the Nullable<TArgument>
	          var arrGenericArgument = destination.GetGenericArguments();
	          // Only a generic destination has an argument to fall back to.
	          if ( arrGenericArgument.Length > 0 )
	          {
	            // get the argument of the Nullable<T>: Nullable<TArgument>
	            // e.g: the source instance should be converted to an instance of TArgument:
	            //            source is 'Int32' and destination is 'Nullable<TArgument>' -> thisArgumentConversionVal is 'Int32'
	            var thisArgumentConversionVal = this.ConvertTo( sourceInstance, arrGenericArgument[ 0 ] );

	            // The fallback runs the full ConvertTo chain on the underlying type. "5" to
	            // Nullable<Int32> fails directly, becomes 5 through Convert.ChangeType and is then
	            // wrapped; "1" to a nullable enum passes through the enum step the same way.
	            if ( thisArgumentConversionVal != null )
	            {
	              // when the conversion succeeded then create the Nullable: new Nullable( <TArgument> thisArgumentConversionVal )
	              // e.g: thisArgumentConversionVal is 'Int32' -> Nullable<Int32>
	              try
	              {
	                result = Activator.CreateInstance( destination, thisArgumentConversionVal );
	              }
	              catch ( Exception exArg )
	              {
	                DmsRecorder.RecordError( TypeConverterModule.ConvertWithNullableConverter, exArg );
	              }
	            }
	          }
	          else
	          {
							scope.RecordInformation( "NO type-argument -> NO conversion!" );
	          }
	        }

	        // Success means only a non-null result; failures in the fallback are logged, not
	        // thrown.
	        conversionDone = ( result != null );
	      }
	    }

	    return result;
	  }

		#endregion

		#endregion
	}
}
