using System;
using System.Linq;
using MySystem.Windows.Forms;

namespace QuareLia.DataManager
{
    /// <summary>
    /// This class contains the data set bu user that to send it do AmPro device.
    /// </summary>
    public class AMProSendPacket : IDisposable
    {
        #region "Constructors"

        /// <summary>
        /// This constructor assigns the packet data.
        /// </summary>
        /// <param name="data">Packet data</param>
        public AMProSendPacket(byte[] data = null)
        {
            // A null argument becomes an empty array, so Data is never null until Dispose runs.
            Data = data ?? new byte[0];
        }

        /// <summary>
        /// This constructor creates and initializes an object from the other object.
        /// </summary>
        /// <param name="other">Source object</param>
        public AMProSendPacket(AMProSendPacket other)
        {
            // Copies byte by byte, so the new packet does not share the array of the source
            // packet.
            Data = new byte[other.Data.Count()];
            for (int i = 0; i < other.Data.Count(); i++)
            {
                Data[i] = other.Data[i];
            }
        }

        /// <summary>
        /// Disposing object
        /// </summary>
        ~AMProSendPacket()
        {
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Gets the send and receive packet type.
        /// </summary>
        public SendAndRecievePacketTypes Type
        {
            get
            {
                // A packet shorter than four bytes has no type field, so a warning box is shown and None is
                // returned instead of letting BitConverter throw.
                if (Data.Length < sizeof(int))
                {
                    MessageBox.Show("Problem in recieve packet. Data lenght=" + Data.Length, "Error in Recived", MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return SendAndRecievePacketTypes.None;
                }
                // The type is the first four bytes read as an Int32 in machine byte order.
                return (SendAndRecievePacketTypes) BitConverter.ToInt32(Data, 0);
            }
        }

        /// <summary>
        /// Gets or sets the packet data.
        /// </summary>
        public byte[] Data { get; set; }

        #endregion

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            string Result = Type + @" : ";
            // Only the first 200 bytes are listed, so a large packet still gives a short string.
            int DataLength = Math.Min(200, Data.Length);
            for (int i = 0; i < DataLength; i++)
            {
                Result += i + "[" + Data[i] + "] ";
            }
            return Result;
        }

        /// <summary>
        /// This method disposing object.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Once Data is null, Type and ToString throw, so the packet must not be used after
                // Dispose.
                Data = null;
            }
            catch
            {
            }
        }
    }
}
