/*
 * Pairs a camera's FQID with whether its login failed.
 */
using VideoOS.Platform;

namespace Milestone.ClientViews.Features.PanoView.Types;

internal record struct OnvifState(FQID Fqid, bool LoginFailed);
