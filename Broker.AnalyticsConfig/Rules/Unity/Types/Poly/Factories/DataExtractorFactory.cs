/*
 * Maps a requested parse kind or an XML element to one of five value extractors held by a single,
 * lazily built instance. Both Create overloads first build that instance under a lock when IsValid
 * reports it is not valid. One overload then switches on the enum; the other probes the element
 * with a fixed sequence of checks. The first check that matches wins, and null comes back when
 * nothing fits.
 */
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories.ValueExtractor;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;
using Broker.Common.Extensions;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories
{
    internal class DataExtractorFactory
    {
        /// <summary>
        /// Guards the lazy creation of _instance, which both Create overloads share.
        /// </summary>
        private static readonly object _instanceLock = new object();
        private static DataExtractorFactory _instance;

        /// <summary>
        /// Private, so instances only come from Create; each extractor is built once here and then
        /// handed to every caller.
        /// </summary>
        private DataExtractorFactory()
        {
            _paramOptionExtractor       = new ParameterOptionsExtractor();
            _tavgDefaultsExtractor      = new TavgDefaultsExtractor();
            _pelravelDefaultsExtractor       = new PelravelDefaultsExtractor();
            _pelravelValueExtractor          = new PelravelValueExtractor();
            _tavgValueExtractor         = new TavgValueExtractor();
        }

        /// <summary>
        /// Unknown, or any value not listed, falls to the default arm and yields null.
        /// </summary>
        public static IValueExtractor Create(ParseMethod method)
        {
            lock (_instanceLock)
            {
                if (!_instance.IsValid())
                {
                    _instance = new DataExtractorFactory();
                }
            }

            return method switch
            {
                ParseMethod.ParameterOptions        => _instance._paramOptionExtractor,
                ParseMethod.PelravelItemValue            => _instance._pelravelValueExtractor,
                ParseMethod.TavgItemValue           => _instance._tavgValueExtractor,
                ParseMethod.TavgDefaults            => _instance._tavgDefaultsExtractor,
                ParseMethod.PelravelCommonDefaults       => _instance._pelravelDefaultsExtractor,
                _ => null
            };
        }

        /// <summary>
        /// Checks run in a fixed order, so an element that passes several tests gets the earliest
        /// extractor. For example, a rule holding an options block returns the options extractor,
        /// not a value extractor.
        /// </summary>
        public static IValueExtractor Create( XElement parent )
        {
            lock ( _instanceLock )
            {
                if ( ! _instance.IsValid( ) )
                {
                    _instance = new DataExtractorFactory( );
                }
            }

            // An invalid element throws, unlike the null returned when a valid element matches
            // nothing.
            if ( !parent.IsValid( ) )
            {
                throw new ArgumentNullException( nameof( parent ) );
            }

            if ( IsParameterOptions( parent ) )
            {
                return _instance._paramOptionExtractor;
            }

            if ( IsPelravelValue( parent ) )
            {
                return _instance._pelravelValueExtractor;
            }

            if ( IsTavgValue( parent ) )
            {
                return _instance._tavgValueExtractor;
            }

            if ( IsTavgDefaults( parent ) )
            {
                return _instance._tavgDefaultsExtractor;
            }

            if ( IsPelravelDefaults( parent ) )
            {
                return _instance._pelravelDefaultsExtractor;
            }

            return null;
        }

        private static bool IsParameterOptions( XElement parent )
        {
            return parent.DescendantsAndSelf( Const.TanRuleOptions ).Any( );
        }

        private static bool IsPelravelValue( XElement parent )
        {
            // Matches a TanRule at or below parent whose Type attribute GetAttribute reads and
            // InsensitiveContains finds "msianavid" in. A Type holding both "msianavid" and "tavg"
            // is claimed here, before IsTavgValue runs.
            return parent.DescendantsAndSelf( Const.TanRule )
                         .Any( x => x.GetAttribute( "Type", out string type ) &&
                                    type.InsensitiveContains( "msianavid" ) );
        }

        private static bool IsTavgValue( XElement parent )
        {
            return parent.DescendantsAndSelf( Const.TanRule )
                         .Any( x => x.GetAttribute( "Type", out string type ) &&
                                    type.InsensitiveContains( "tavg" ) );
        }

        private static bool IsTavgDefaults( XElement parent )
        {
            // DescendantsAndSelf includes parent itself, so passing the extension element directly
            // also matches.
            return parent.DescendantsAndSelf( Const.TavgRuleDescriptionExtension ).Any( );
        }

        private static bool IsPelravelDefaults( XElement parent )
        {
            return parent.DescendantsAndSelf( Const.PelravelCommonSimpleItemDefaultValue ).Any( );
        }

        /// <summary>
        /// Unknown is the first member, so a default ParseMethod value maps to no extractor.
        /// </summary>
        public enum ParseMethod
        {
            Unknown,
            ParameterOptions,
            PelravelItemValue,
            TavgItemValue,
            TavgDefaults,
            PelravelCommonDefaults
        }

        #region Backing Fields
        /// <summary>
        /// Set once in the constructor; every caller shares these same extractor objects.
        /// </summary>
        private readonly PelravelDefaultsExtractor   _pelravelDefaultsExtractor;
        private readonly PelravelValueExtractor      _pelravelValueExtractor;
        private readonly ParameterOptionsExtractor  _paramOptionExtractor;
        private readonly TavgDefaultsExtractor      _tavgDefaultsExtractor;
        private readonly TavgValueExtractor         _tavgValueExtractor;
        #endregion
    }
}
