/*
 * Wraps a client object so that disposing it first tries a graceful close of its communication
 * channel, falls back to aborting when closing is impossible or fails, and then disposes the
 * client and drops the reference. It also defines a mutable value type that bundles six endpoint
 * fields. Equality, hashing and deconstruction on that type cover exactly those six stored fields.
 * The text form joins them with dots and puts the result of Fnv1a64 in place of the password.
 */
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Text;

namespace Broker.Common.Services.Onvif.Types
{
    /// <summary>
    /// The class constraint on T allows the as-cast to IDisposable and the assignment of null to
    /// Client during disposal.
    /// </summary>
    public class DisposableClient<T> : IDisposable
        where T : class
    {
        /// <summary>
        /// This flag makes every Dispose call after the first do nothing.
        /// </summary>
        private bool _disposed;

        public DisposableClient(T client)
        {
            Client = client;
        }

        public T? Client { get; private set; }

        /// <summary>
        /// This attribute tells nullable analysis that Client is non-null whenever IsValid returns
        /// true.
        /// </summary>
        [MemberNotNullWhen(true, nameof(Client))]
        public bool IsValid => Client.IsValid();

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing is false, this method touches no other objects and only clears the
        /// reference and the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // The close attempt runs before Dispose so the channel gets a chance to shut
                    // down gracefully before it is released.
                    AttemptClose();

                    (Client as IDisposable)?.Dispose();
                }

                // Client is cleared whether or not disposing is true.
                Client = null;
                _disposed = true;
            }
        }

        private void AttemptClose()
        {
            // This returns early for clients that are not communication objects, that fail the
            // IsValid check, or that are already closed.
            if (Client is not ICommunicationObject comm
                || !comm.IsValid()
                || comm.State == CommunicationState.Closed)
                return;

            // This stays false unless Close returns normally. So a faulted state, a swallowed
            // exception, or any other exception escaping Close always reaches Abort in the finally
            // block.
            bool closed = false;
            try
            {
                // A faulted channel is not sent Close and goes straight to Abort.
                if (comm.State != CommunicationState.Faulted)
                {
                    comm.Close();
                    closed = true;
                }
            }
            catch (CommunicationException)
            {
                // ignore communication exceptions during close.
            }
            catch (TimeoutException)
            {
                // ignore timout exceptions during close.
            }
            finally
            {
                if (!closed)
                {
                    try
                    {
                        // Any exception from Abort is swallowed, so this cleanup step never
                        // throws.
                        comm.Abort();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }

    /// <summary>
    /// This is a struct with settable properties, so assigning or passing it copies all six fields.
    /// </summary>
    public struct OnvifEndpointInfo
        : IEquatable<OnvifEndpointInfo>
    {
        #region Constructors

        public OnvifEndpointInfo(
            string Host, ushort Port,
            string Username, string Password,
            ushort ChannelIdx, string DeviceId)
        {
            this.Host = Host;
            this.Port = Port;
            this.Username = Username;
            this.Password = Password;
            this.ChannelIdx = ChannelIdx;
            this.DeviceId = DeviceId;
        }

        #endregion Constructors

        #region Properties

        public string Host { get; set; }
        public ushort Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public ushort ChannelIdx { get; set; }
        public string DeviceId { get; set; }

        /// <summary>
        /// HasCredentials depends only on Username; the Password value plays no part in it.
        /// </summary>
        public bool HasCredentials => Username.IsValid();
        /// <summary>
        /// A ChannelIdx of 0 gives false and a ChannelIdx of 1 gives true.
        /// </summary>
        public bool IsNonDefaultChannel => ChannelIdx > 0u;

        #endregion Properties

        #region Overrides

        /// <summary>
        /// For example, Host "cam", Port 80, Username "admin", ChannelIdx 1 and DeviceId "d1" give
        /// "cam.80.admin.{Fnv1a64 of Password}.1.d1".
        /// </summary>
        public override string ToString() => $"{Host}.{Port}.{Username}.{Password.Fnv1a64()}.{ChannelIdx}.{DeviceId}";

        #region Boilerplate

        /// <summary>
        /// This appends each stored and derived member as "Name = value" pairs separated by ", ",
        /// then returns true.
        /// </summary>
        private bool PrintMembers(StringBuilder builder)
        {
            builder.Append("Host = ");
            builder.Append(Host);
            builder.Append(", Port = ");
            builder.Append(Port.ToString());
            builder.Append(", Username = ");
            builder.Append(Username);
            builder.Append(", Password = ");
            builder.Append(Password);
            builder.Append(", ChannelIdx = ");
            builder.Append(ChannelIdx.ToString());
            builder.Append(", DeviceId = ");
            builder.Append(DeviceId);
            builder.Append(", HasCredentials = ");
            builder.Append(HasCredentials.ToString());
            builder.Append(", IsNonDefaultChannel = ");
            builder.Append(IsNonDefaultChannel.ToString());
            return true;
        }

        public static bool operator !=(OnvifEndpointInfo left, OnvifEndpointInfo right) => !(left == right);
        public static bool operator ==(OnvifEndpointInfo left, OnvifEndpointInfo right) => left.Equals(right);

        /// <summary>
        /// The six fields are mixed in the same order that Equals compares them, so equal values
        /// always hash alike. The multiply-and-add wraps on overflow in the default unchecked
        /// context.
        /// </summary>
        public override int GetHashCode()
        {
            const int multiplier = -1521134295;
            int hash = EqualityComparer<string>.Default.GetHashCode(Host);
            hash = hash * multiplier + EqualityComparer<ushort>.Default.GetHashCode(Port);
            hash = hash * multiplier + EqualityComparer<string>.Default.GetHashCode(Username);
            hash = hash * multiplier + EqualityComparer<string>.Default.GetHashCode(Password);
            hash = hash * multiplier + EqualityComparer<ushort>.Default.GetHashCode(ChannelIdx);
            hash = hash * multiplier + EqualityComparer<string>.Default.GetHashCode(DeviceId);
            return hash;
        }

        public override bool Equals(object? obj) => obj is OnvifEndpointInfo info && Equals(info);

        /// <summary>
        /// String fields use ordinal, case-sensitive comparison, so "Cam" and "cam" are different
        /// hosts. The two derived flags are not compared because they follow from the stored
        /// fields.
        /// </summary>
        public bool Equals(OnvifEndpointInfo other) =>
#pragma warning disable CA1307 // Specify StringComparison for clarity
            Host == other.Host &&
#pragma warning restore CA1307 // Specify StringComparison for clarity
            Port == other.Port &&
            Username == other.Username &&
            Password == other.Password &&
            ChannelIdx == other.ChannelIdx &&
#pragma warning disable CA1307 // Specify StringComparison for clarity
            DeviceId == other.DeviceId;
#pragma warning restore CA1307 // Specify StringComparison for clarity

        /// <summary>
        /// The out parameters follow the constructor's order, so "var (h, p, u, pw, ch, id) = info"
        /// round-trips the value.
        /// </summary>
        public void Deconstruct(out string Host, out ushort Port, out string Username, out string Password, out ushort ChannelIdx, out string DeviceId)
        {
            Host = this.Host;
            Port = this.Port;
            Username = this.Username;
            Password = this.Password;
            ChannelIdx = this.ChannelIdx;
            DeviceId = this.DeviceId;
        }
        #endregion Boilerplate

        #endregion Overrides
    }
}
