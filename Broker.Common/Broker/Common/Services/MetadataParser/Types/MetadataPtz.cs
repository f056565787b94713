/*
 * Parses a PTZ metadata element into a status timestamp and an optional linked field-of-view
 * block. The two lookups are independent and follow only direct children. UtcTime stays at its
 * default and LinkedFovMetadata stays null when their elements are absent.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Linq;

using Broker.Common.Extensions;
using Broker.DaemonLib.Services.LogPipe;

#pragma warning disable CA1716 // Types with same keyword as Namespace
namespace Broker.Common.Services.MetadataParser.Types
#pragma warning restore CA1716 // Types with same keyword as Namespace
{
	public sealed class MetadataPtz
	{
		#region Globals

		private readonly ILogPipeService _logger;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="logger">An instance of <see cref="ILogPipeService"/></param>
		/// <param name="ptzElem">http://www.onvif.org/ver10/schema</param>
		public MetadataPtz(ILogPipeService logger, XElement ptzElem)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			Parse(ptzElem);
		}

		#endregion

		#region Properties

		public DateTime UtcTime { get; private set; }
		public LinkedFovMetadata? LinkedFovMetadata { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Requires a PTZ metadata element
		/// </summary>
		private void Parse(XElement ptzElem)
		{
			GetUtcTime(ptzElem);
			GetLinkedFovMetadata(ptzElem);
		}

		private void GetUtcTime(XElement ptzElem)
		{
			var statusElem = ptzElem.Element(XName.Get("PtzStatus", "http://www.onvif.org/ver10/schema"));
			if (!statusElem.IsValid())
			{
				return;
			}

			var utcTimeElem = statusElem.Element(XName.Get("UtcTime", "http://www.onvif.org/ver10/schema"));
			if (!utcTimeElem.IsValid())
			{
				return;
			}

			// Whitespace-only text is treated as missing. Otherwise, a malformed time makes
			// XmlConvert throw out of the constructor.
			string? utcTime = utcTimeElem?.Value;
			if (string.IsNullOrWhiteSpace(utcTime))
			{
				return;
			}

			UtcTime = XmlConvert.ToDateTime(utcTime, XmlDateTimeSerializationMode.Utc);
		}

		private void GetLinkedFovMetadata(XElement ptzElem)
		{
			var extensionElem = ptzElem.Element(XName.Get("Extension", "http://www.onvif.org/ver10/schema"));
			if (!extensionElem.IsValid())
			{
				return;
			}

			// Only a LinkedFOVMetadata in the vendor PTZ namespace, directly under Extension, is
			// read. It is parsed right away into a new LinkedFovMetadata.
			var linkedFovMetadataElem = extensionElem.Element(
				(XName.Get("LinkedFOVMetadata", "http://www.motorolasolutions.com/onvif/ptz")));
			if (!linkedFovMetadataElem.IsValid())
			{
				return;
			}

			LinkedFovMetadata = new LinkedFovMetadata(_logger, linkedFovMetadataElem);
		}

		#endregion
	}
}
