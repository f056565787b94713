/*
 * Owns one Locker and hands out per-flow lock ids from an AsyncLocal, so LockedOnvifService
 * wrappers built on the same instance share both the Locker and the id of the current async flow.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.DynamicPrivacy;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;

namespace Broker.Common.Services.Onvif
{
    public class MitmOnvifService : BaseOnvifService
    {
        private readonly AsyncLocal<Guid?> _asyncLocal;
        private readonly ILogPipeService<MitmOnvifService> _logger;

        public MitmOnvifService()
        {
            _logger = Broker.Common.Types.Utilities.CreateLogger<MitmOnvifService>();
            Locker = new Locker();
            _asyncLocal = new AsyncLocal<Guid?>();
        }

        public Locker Locker { get; }
        public Guid GetLockId(bool force = false)
        {
            if (force) _asyncLocal.Value = Guid.NewGuid();
            else
            {
                var lid = _asyncLocal.Value;
                // Guid.NewGuid() runs on every call but is stored only when the flow has no id
                // yet; force always replaces it.
                var lidValue = lid.GetValueOrDefault(Guid.NewGuid());
                if (!lid.HasValue) _asyncLocal.Value = lidValue;
            }
            return _asyncLocal.Value.Value;
        }
    }
}
