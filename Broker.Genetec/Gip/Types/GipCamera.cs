using System;
using Broker.Common.Extensions;
using Genetec.Sdk.Entities;

namespace Broker.Genetec.Services.Gip.Types;

/// <summary>
/// Class to encapsulate attributes essential to identifying a camera entity.
/// </summary>
public class GipCamera
{
    /// <summary>
    /// Gets the GUID by which the camera entity is identified within the plugin host.
    /// </summary>
    public Guid Id { get; }
    
    /// <summary>
    /// Gets the name of the camera entity.
    /// </summary>
    public string Name { get; }
    
    /// <summary>
    /// Gets the model of the camera.
    /// </summary>
    public string Model { get; }
    
    /// <summary>
    /// Gets the description of the camera entity.
    /// </summary>
    public string Description { get; }

    /// <summary>
    /// Creates a camera description from a video unit entity.
    /// </summary>
    /// <param name="videoUnit">
    /// Reference to a video unit entity containing attribute data used to parameterize the class.
    /// </param>
    /// <param name="password">
    /// Password to access the camera endpoint
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Argument exception for an invalid <paramref name="videoUnit"/> parameter reference.
    /// </exception>
    public GipCamera(VideoUnit videoUnit, string password)
    {
        if (!videoUnit.IsValid())
        {
            throw new ArgumentNullException(nameof(videoUnit));
        }

        Id = videoUnit.Guid;
        Name = videoUnit.Name;
        Model = videoUnit.Model;
        Description = videoUnit.Description;
        
        UserName = videoUnit.Username;
        Password = password;
        
        Address =  videoUnit.IPAddress.IsValid() && videoUnit.CommandPort.IsValid()
            ? new UriBuilder("http", videoUnit.IPAddress.ToString(), videoUnit.CommandPort).Uri
            : null;
    }

    /// <summary>
    /// Gets the username used to access the HTTP interface of the Genetec camera
    /// </summary>
    public string UserName { get; }

    /// <summary>
    /// Gets the password used to access the HTTP interface of the Genetec camera
    /// </summary>
    public string Password { get; }

    /// <summary>
    /// Gets the base URI of the HTTP interface of this Genetec camera
    /// </summary>
    public Uri Address { get; }
}
