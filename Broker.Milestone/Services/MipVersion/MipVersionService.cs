/*
 * Reads the installed platform's product version once, at construction, and sorts it into a bucket
 * relative to release 24.1. The comparison methods then answer against that bucket. InitVersion
 * must run before InitPlatformVersion, because the latter reads _version. If the version cannot be
 * read or parsed, _platformVersion keeps the enum's default value.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.Milestone.Services.MipVersion.Types.Primitives;

using VideoOS.Platform;

namespace Broker.Milestone.Services.MipVersion
{
    internal class MipVersionService : IMipVersionService
    {
        private MipVersionId _platformVersion;
        private double _version;

        public MipVersionService()
        {
            Init();
        }

        public bool IsNewerThan(MipVersionId version)
        {
            return _platformVersion > version;
        }

        public bool IsEqualOrNewerThan(MipVersionId version)
        {
            return _platformVersion >= version;
        }

        public bool IsEqualOrNewerThan(MipVersionId version,
                                       Action trueAction,
                                       Action falseAction)
        {
            // Null callbacks are replaced with empty actions, so either branch can call its action
            // without a null check.
            trueAction ??= Const.EmptyAction();
            falseAction ??= Const.EmptyAction();

            if (IsEqualOrNewerThan(version))
            {
                trueAction();
                return true;
            }

            falseAction();
            return false;
        }

        private void Init()
        {
            InitVersion();
            InitPlatformVersion();
        }

        private void InitVersion()
        {
            var version = EnvironmentManager.Instance.EnvironmentProduct;

            if (!version.IsValid())
            {
                return;
            }

            // Keeps the release's year and number; for example, "24.1a", "24.1.2" and "2024 R1" become "24.1".
            var release = Regex.Match(version, @"(?:20)?(\d{2})(?:\.|\s*R)(\d)");
            var versionWithoutSymbols = release.Success ? $"{release.Groups[1].Value}.{release.Groups[2].Value}" : string.Empty;
            if (!versionWithoutSymbols.IsValid())
            {
                return;
            }

            // The invariant culture makes the dot the decimal separator.
            if (double.TryParse(versionWithoutSymbols, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsedVersion))
            {
                _version = parsedVersion;
            }
        }

        private void InitPlatformVersion()
        {
            if (!_version.IsValid())
            {
                return;
            }

            if (_version < 24.1)
            {
                _platformVersion = _version >= 23.2 ? MipVersionId._2023R2 : MipVersionId.Older;
            }
            else if (_version.AlmostEqual(24.1))
            {
                _platformVersion = MipVersionId.TwentyFourR1;
            }
            else if (_version > 24.1)
            {
                _platformVersion = MipVersionId.Newer;
            }
        }
    }
}
