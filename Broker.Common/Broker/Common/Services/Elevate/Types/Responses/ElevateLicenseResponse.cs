/*
 * Holds one page of license records deserialized with System.Text.Json. ViewHasPpe and ViewHasVfd
 * each pass a fixed license type to HasLicenseType, which scans Data for a record covering the
 * view. Only the records in this response are examined, because Pagination is carried along but
 * never followed.
 */
using System;
using System.Linq;
using System.Text.Json.Serialization;
using Broker.Common.Extensions;

namespace Broker.Common.Services.Elevate.Types.Responses
{
    public class ElevateLicenseResponse
    {
        [JsonPropertyName("data")]
        public Datum[]? Data { get; set; }

        [JsonPropertyName("pagination")]
        public LicensePagination? Pagination { get; set; }

        /// <summary>
        /// Returns false for a view id that fails IsValid without looking at Data.
        /// </summary>
        public bool ViewHasPpe(string viewId)
        {
            if (!viewId.IsValid()) return false;
            return HasLicenseType(viewId, licenseType: "PERSONAL_PROTECTIVE_EQUIPMENT");
        }

        public bool ViewHasVfd(string viewId)
        {
            if (!viewId.IsValid()) return false;
            return HasLicenseType(viewId, licenseType: "DETECT_GUN");
        }

        private bool HasLicenseType(string viewId, string licenseType)
        {
            if (!viewId.IsValid() || !licenseType.IsValid()) return false;
            // A null Data array, a null entry or null Views yields false instead of throwing,
            // because "== true" turns a null from "?." into false. A match needs the view, the
            // type and the active flag to hold in the same record. The type must equal the string
            // exactly, including case. For example, a record listing "v1" as "DETECT_GUN" but
            // inactive, plus an active record listing "v1" of another type, makes ViewHasVfd("v1")
            // false.
            return Data?.Any(data => data?.Views?.Contains(viewId) == true && data.LicenseType == licenseType && data.IsLicenseActive) == true;
        }

        public class LicensePagination
        {
            [JsonPropertyName("currentPage")]
            public int CurrentPage { get; set; }

            [JsonPropertyName("totalPages")]
            public int TotalPages { get; set; }

            [JsonPropertyName("totalItems")]
            public int TotalItems { get; set; }

        }

        public class Datum
        {
            [JsonPropertyName("companyId")]
            public string? CompanyId { get; set; }

            [JsonPropertyName("companyName")]
            public string? CompanyName { get; set; }

            [JsonPropertyName("licenseId")]
            public string? LicenseId { get; set; }

            [JsonPropertyName("licenseType")]
            public string? LicenseType { get; set; }

            [JsonPropertyName("licenseName")]
            public string? LicenseName { get; set; }

            [JsonPropertyName("licenseReference")]
            public string? LicenseReference { get; set; }

            /// <summary>
            /// These dates are not used by HasLicenseType, which relies only on IsLicenseActive.
            /// </summary>
            [JsonPropertyName("licenseStartDate")]
            public DateTime LicenseStartDate { get; set; }

            [JsonPropertyName("licenseExpiryDate")]
            public DateTime LicenseExpiryDate { get; set; }

            [JsonPropertyName("isLicenseActive")]
            public bool IsLicenseActive { get; set; }

            [JsonPropertyName("licenseQty")]
            public int LicenseQty { get; set; }

            /// <summary>
            /// Declared as object, so System.Text.Json fills it with a raw JsonElement and not with
            /// a typed value.
            /// </summary>
            [JsonPropertyName("licenseConfig")] 
            public object? LicenseConfig { get; set; }

            [JsonPropertyName("licenseTermsAcceptedBy")]
            public string? LicenseTermsAcceptedBy { get; set; }

            [JsonPropertyName("licenseTermsAcceptedAt")]
            public DateTime? LicenseTermsAcceptedAt { get; set; }

            [JsonPropertyName("hardwareCount")]
            public string? HardwareCount { get; set; }

            [JsonPropertyName("views")]
            public string[]? Views { get; set; }

            [JsonPropertyName("hardware")]
            public string[]? Hardware { get; set; }

            [JsonPropertyName("pendingViews")]
            public object[]? PendingViews { get; set; }

            [JsonPropertyName("pendingHardware")]
            public object[]? PendingHardware { get; set; }
        }
    }
}
