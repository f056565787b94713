/*
 * MipCamera wraps a configuration Item as a camera. It builds the Camera configuration item from
 * the item's FQID and a MipHardware from that camera's server id and parent path. It reports the
 * camera's Id and ServerId as its MipItem identity.
 */
using System;
using VideoOS.Platform;
using VideoOS.Platform.ConfigurationItems;

namespace Broker.Milestone.Services.Mip.Types;

public class MipCamera : MipItem
{
  public MipCamera(Item item)
  {
    CameraItem = item;
    CameraConfigItem = new Camera(CameraItem.FQID);
    Hardware = new MipHardware(
      ((IConfigurationChildItem)CameraConfigItem).ServerId,
      ((IConfigurationChildItem)CameraConfigItem).ParentItemPath);
  }

  public Item CameraItem { get; }
  public Camera CameraConfigItem { get; }
  public MipHardware Hardware { get; private set; }

  public override Guid ObjectId => new(CameraConfigItem.Id);
  public override ServerId ServerId => ((IConfigurationChildItem)CameraConfigItem).ServerId;
}
