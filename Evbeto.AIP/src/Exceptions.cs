using System;

namespace Evbeto.AIP
{
    /// <summary>
    /// No device has the MAC asked for.
    /// </summary>
    public class DeviceNotFoundException : Exception
    {
        public DeviceNotFoundException()
        {
        }

        public DeviceNotFoundException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The device is not of the model or type the operation needs.
    /// </summary>
    public class DeviceNotValidException : Exception
    {
        public DeviceNotValidException(IDevice device, string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The services could not start; Error tells which setting failed.
    /// </summary>
    public class AipInitializeException : Exception
    {
        public AipInitializeException(InitializationError error) : base($"AIP services could not start: {error}")
        {
            Error = error;
        }

        public InitializationError Error { get; }
    }

    /// <summary>
    /// No free port to send a stream.
    /// </summary>
    public class PortException : Exception
    {
    }

    /// <summary>
    /// The network already carries the most messages or events it can.
    /// </summary>
    public class MaxMessagesException : Exception
    {
    }

    /// <summary>
    /// The audio file is missing a name or is not of an allowed format.
    /// </summary>
    public class FormatFileException : Exception
    {
    }

    /// <summary>
    /// No more audio streams can be created.
    /// </summary>
    public class MaxAudioStreamException : Exception
    {
    }

    /// <summary>
    /// The file or folder is not on the device.
    /// </summary>
    public class RemoteFileNotFoundException : Exception
    {
    }
}
