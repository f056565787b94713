/*
 * Shared enums for the overlay designer: object classes and overlay kinds as bit flags, and the
 * directions a beam can take.
 */
using System;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
namespace Broker.AnalyticsConfig.Controls.Ixsario.Types
{
    #region Primitives

    internal class Primitives
    {
        /// <summary>
        /// Each class has its own bit, so several can combine; for example Person | Vehicle is
        /// 0x03, and Unknown (0) means none.
        /// </summary>
        [Flags]
        public enum ClassTypes
        {
            Unknown     = 0x00,
            Person      = 0x01,
            Vehicle     = 0x02,
            Temperature = 0x04,
            Package     = 0x08,
            Tamper      = 0x10
        }

        [Flags]
        public enum OverlayItems
        {
            Unknown     = 0x00,
            Beam        = 0x01,
            Counterflow = 0x02,
            ExRegion    = 0x04,
            Region      = 0x08,
            Spot        = 0x10,
            /// <summary>
            /// All sets the five kind bits, which gives 0x1F.
            /// </summary>
            All         = Beam | Counterflow | ExRegion | Region | Spot
        }

        public enum BeamDirectionTypes
        {
            UniDirectional,
            BiDirectional,
            OmniDirectional
        }
    }

    #endregion
}
