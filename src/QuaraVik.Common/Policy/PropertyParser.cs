/*
 * Turns stored policy settings and system property entities, whose values are kept as strings,
 * into typed values chosen by a case-insensitive type name. The first public Parse returns a boxed
 * bool, int, TimeSpan, DateTime, CountryCode, Size or the raw string. The second sends currency,
 * decimal and TimeSpan entities to private typed overloads, which wrap the parsed value with the
 * entity's validity range. A failed parse yields null rather than an exception.
 */
using System;
using System.Drawing;
using QuaraVik.Common;
using RenteNor.Library.Policy;

namespace QuaraVik.Common.Policy
{
    public static class PropertyParser
    {
        public static object Parse( PolicySettingEntity setting )
        {
            // Stays null when a typed branch fails to parse; the initial values of v below are
            // only placeholders that TryParse overwrites.
            object value = null;

            // A null type name becomes empty and falls to the default branch; because of ToLower,
            // "Int32" and "int32" reach the same case.
            switch ( ( setting.PropertyTypeName ?? "" ).ToLower() )
            {
                case "bool":
                    {
                        var v = false;
                        if ( Boolean.TryParse( setting.ValueAsString, out v ) ) value = v;
                        break;
                    }

                case "int32":
                    {
                        var v = 0;
                        if ( Int32.TryParse( setting.ValueAsString, out v ) ) value = v;
                        break;
                    }

                case "timespan":
                    {
                        var v = TimeSpan.Zero;
                        if ( TimeSpan.TryParse( setting.ValueAsString, out v ) ) value = v;
                        break;
                    }

                case "datetime":
                    {
                        var v = DateTime.Now;
                        if ( DateTime.TryParse( setting.ValueAsString, out v ) ) value = v;
                        break;
                    }

                case "countrycode":
                    {
                        // Unlike the other branches, value is always assigned: a string whose
                        // length is not exactly 2, such as "ABC" or empty, gives CountryCode.Null,
                        // and a two-character string reaches v through an implicit conversion to
                        // CountryCode.
                        var v = CountryCode.Null;
                        if ( !String.IsNullOrEmpty( setting.ValueAsString ) && setting.ValueAsString.Length == 2 )
                            v = setting.ValueAsString;
                        value = v;
                        break;
                    }

                case "size":
                    {
                        // Expects "width,height": "640,480" gives Size(640, 480), while "640" or
                        // "1,2,3" splits into a count other than 2 and leaves value null.
                        var fragments = ( setting.ValueAsString ?? "" ).Split( ',' );
                        int width, height;
                        if ( fragments.Length == 2 && Int32.TryParse( fragments[0], out width ) && Int32.TryParse( fragments[1], out height ) )
                            value = new Size( width, height );
                        break;
                    }

                default:
                    // Unknown type names, including empty, return the stored string unconverted,
                    // which may itself be null.
                    value = setting.ValueAsString;
                    break;
            }

            return value;
        }

        /// <summary>
        /// The as casts yield null when property is not the matching SystemProperty&lt;T&gt;, and
        /// the typed overload then returns null, as does any unlisted type name.
        /// </summary>
        public static SystemPropertyValue Parse( RenteNor.Library.Policy.SystemProperty property, SystemPropertyEntity entity )
        {
            SystemPropertyValue value = null;

            switch ( ( entity.PropertyTypeName ?? "" ).ToLower() )
            {
                case "currencyvalue":
                    value = Parse( property as SystemProperty<CurrencyValue>, entity );
                    break;

                case "decimal":
                    value = Parse( property as SystemProperty<decimal>, entity );
                    break;

                case "timespan":
                    value = Parse( property as SystemProperty<TimeSpan>, entity );
                    break;
            }
            return value;
        }

        static SystemPropertyValue<CurrencyValue> Parse( SystemProperty<CurrencyValue> property,
            SystemPropertyEntity entity )
        {
            SystemPropertyValue<CurrencyValue> value = null;
            if ( property != null )
            {
                if ( !String.IsNullOrEmpty( entity.ValueAsString ) )
                {
                    // Needs exactly one colon between currency code and amount; a second colon
                    // gives three fragments and a null result.
                    var fragments = entity.ValueAsString.Split( ':' );
                    if ( fragments.Length == 2 )
                    {
                        var currency = new CurrencyCode();
                        if ( CurrencyCode.TryParse( fragments[0], ref currency ) )
                        {
                            var amount = (decimal) 0;
                            if ( Decimal.TryParse( fragments[1], out amount ) )
                            {
                                // The entity's ValidFrom and ValidTo are carried over unchanged.
                                value = new SystemPropertyValue<CurrencyValue>( property, entity.ValidFrom,
                                    entity.ValidTo, currency.CreateValue( amount ) );
                            }
                        }
                    }
                }
            }
            return value;
        }

        static SystemPropertyValue<decimal> Parse( SystemProperty<decimal> property, SystemPropertyEntity entity )
        {
            SystemPropertyValue<decimal> value = null;
            if ( property != null )
            {
                var d = (decimal) 0;
                // Decimal.TryParse uses the current culture's separators and fails on a null
                // string.
                if ( decimal.TryParse( entity.ValueAsString, out d ) ) 
                    value = new SystemPropertyValue<decimal>( property, entity.ValidFrom, entity.ValidTo, d );
            }
            return value;
        }

        static SystemPropertyValue<TimeSpan> Parse( SystemProperty<TimeSpan> property, SystemPropertyEntity entity )
        {
            SystemPropertyValue<TimeSpan> value = null;
            if ( property != null )
            {
                var v = TimeSpan.Zero;
                if ( TimeSpan.TryParse( entity.ValueAsString, out v ) )
                    value = new SystemPropertyValue<TimeSpan>( property, entity.ValidFrom, entity.ValidTo, v );
            }
            return value;
        }       
    }
}
