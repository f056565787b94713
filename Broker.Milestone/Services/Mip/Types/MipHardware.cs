using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Broker.Common.Extensions;
using VideoOS.Platform;
using VideoOS.Platform.ConfigurationItems;

namespace Broker.Milestone.Services.Mip.Types
{
	/// <summary>
	/// Wraps a Configuration API Hardware item and exposes its endpoint address, user name and
	/// password, plus checks based on its driver settings and model text. The constructor loads the
	/// item and calls Init. Init caches the "General" child of the "Settings" driver settings in
	/// _general, which every settings-based member reads. If HttpsEnabled is "Yes", Init also
	/// rewrites the address to https with the configured port.
	/// </summary>
	public class MipHardware : MipEndpoint
	{
		private const string OnvifProp = "Onvif";

		private const string HaloProp = "Halo";

		private const string YesValue = "Yes";

		private const string SettingsProp = "Settings";

		private const string GeneralProp = "General";

		private const string ProductIdProp = "ProductId";

		private const string DranetiaValue = "Dranetia";

		private const string OpteptValue = "OPTEPT";

		private const string GalrarelValue = "Galrarel";

		private const string HaloValue = "Halo";

		private const string PasswordProp = "Password";

		private const string HttpsEnabledProp = "HttpsEnabled";

		private const string HttpsPortProp = "HttpsPort";

		private HardwareDriverSettingsChildItem _general;
		public MipHardware(ServerId serverId, string path)
		{
			this.HardwareConfigItem = new Hardware(serverId, path);
			this.Init();
		}

		public Hardware HardwareConfigItem { get; }

		/// <summary>
		/// new Guid throws FormatException if the item's Id is not in Guid format.
		/// </summary>
		public override Guid ObjectId => new Guid(this.HardwareConfigItem.Id);

		public override ServerId ServerId => this.HardwareConfigItem.ServerId;

		public bool HasOnvifDriver
		{
			get
			{
				// Each access searches the General keys for ProductId, then compares the
				// property's value, so the result always reflects the cached settings item.
				string text = ((IEnumerable<string>)this._general.GetPropertyKeys()).FirstOrDefault((string x) => x.InsensitiveEquals("ProductId"));
				return text.IsValid() && this._general.GetProperty(text).InsensitiveEquals("Onvif");
			}
		}

		public bool HasHaloDriver
		{
			get
			{
				string text = ((IEnumerable<string>)this._general.GetPropertyKeys()).FirstOrDefault((string x) => x.InsensitiveEquals("ProductId"));
				return text.IsValid() && this._general.GetProperty(text).InsensitiveEquals("Halo");
			}
		}

		/// <summary>
		/// True when the model text matches either Dranetia or Galrarel.
		/// </summary>
		public bool IsPelravel => this.IsDranetia || this.IsGalrarel;

		public bool IsDranetia => HardwareConfigItem.Model.InsensitiveContains("Dranetia");

		public bool IsSpaceship => HardwareConfigItem.Model.InsensitiveContains("OPTEPT");

		public bool IsGalrarel => HardwareConfigItem.Model.InsensitiveContains("Galrarel");

		public bool IsHalo => HardwareConfigItem.Model.InsensitiveContains("Halo");

		public string DriverClass => this.GeneralSetting("DriverClass");

		public string Channel => this.GeneralSetting("Channel");

		/// <summary>
		/// Looked up again for this hardware's ServerId on every access.
		/// </summary>
		public ConfigurationApiConnection Connection => ConfigurationApiConnection.Get(this.ServerId);

		private bool IsHttps
		{
			get
			{
				string text = ((IEnumerable<string>)this._general.GetPropertyKeys()).FirstOrDefault((string x) => x.InsensitiveEquals("HttpsEnabled"));
				return text.IsValid() && this._general.GetProperty(text).InsensitiveEquals("Yes");
			}
		}
		private ushort HttpsPort
		{
			get
			{
				// The port falls back to 443 when the key is missing or the value doesn't parse as
				// a ushort. For example "8443" gives 8443, while "70000" overflows and gives 443.
				ushort result = 443;
				string text = ((IEnumerable<string>)this._general.GetPropertyKeys()).FirstOrDefault((string x) => x.InsensitiveEquals("HttpsPort"));
				if (text.IsValid() && ushort.TryParse(this._general.GetProperty(text), NumberStyles.Any, CultureInfo.InvariantCulture, out var port))
				{
					result = port;
				}
				return result;
			}
		}
		private string GeneralSetting(string key)
		{
			// When _general is null, the lookup yields null. Both a key that fails IsValid and a
			// present key with a null value produce string.Empty.
			string name = this._general?.GetPropertyKeys().FirstOrDefault((string x) => x.InsensitiveEquals(key));
			return name.IsValid() ? this._general.GetProperty(name) ?? string.Empty : string.Empty;
		}
		private void Init()
		{
			// This must run first, because IsHttps and HttpsPort below read _general.
			this._general = this.HardwareConfigItem
									.HardwareDriverSettingsFolder
									.HardwareDriverSettings
									.FirstOrDefault(x => x.DisplayName.InsensitiveEquals("Settings"))
									.HardwareDriverSettingsChildItems
									.FirstOrDefault(x => x.DisplayName.InsensitiveEquals("General"));
			// The Uri constructor throws UriFormatException if the configured address is not an
			// absolute URI.
			Uri uri = new Uri(this.HardwareConfigItem.Address);
			if (this.IsHttps)
			{
				// UriBuilder keeps the host and path and replaces only the scheme and port. An
				// http address on port 80 with HttpsPort "8443" becomes https on port 8443.
				UriBuilder uriBuilder = new UriBuilder(uri);
				uriBuilder.Scheme = "https";
				uriBuilder.Port = (int)this.HttpsPort;
				uri = uriBuilder.Uri;
				// The rewritten address is written back to the in-memory Hardware item, so later
				// reads of Address return the https form.
				this.HardwareConfigItem.Address = uri.AbsoluteUri;
			}
			base.EndpointAddress = uri;
			base.EndpointUsername = this.HardwareConfigItem.UserName;
			// The password is read through a server task and taken from its "Password" property.
			ServerTask serverTask = this.HardwareConfigItem.ReadPasswordHardware();
			base.EndpointPassword = serverTask.GetProperty("Password");
		}
	}
}
