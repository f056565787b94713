using System.Windows.Media;

namespace Milestone.Accelerator.Features.Common;

/// <summary>
///		Feature item with name, description and image to display.
/// </summary>
public record FeatureItem(ImageSource Image, string Name, string Description);
