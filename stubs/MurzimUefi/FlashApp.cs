// Stand-in for the Murzim UEFI flash application component (Nokia.Murzim.Uefi.FlashApp), which is not here: it
// programs an image file into a phone in UEFI mode over a Murzim connection to the stand-in phone. It checks that the
// file exists, sends a Program request and then the file in blocks (the phone records them), reporting the progress
// after each block; after a test mode (MMOS) image the phone boots it and comes back in test mode.
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Nokia.Murzim.Connectivity;

namespace Nokia.Murzim.Uefi.FlashApp
{
    /// <summary>
    /// The progress of programming.
    /// </summary>
    public class ProgressionEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressionEventArgs"/> class.
        /// </summary>
        /// <param name="percentage">The part done, in percent.</param>
        public ProgressionEventArgs(double percentage)
        {
            this.Percentage = percentage;
        }

        /// <summary>
        /// Gets the part done, in percent.
        /// </summary>
        public double Percentage { get; private set; }
    }

    /// <summary>
    /// The flash application of a phone in UEFI mode.
    /// </summary>
    public interface IMurzimFlashApp : IInitializable, IReleasable
    {
        /// <summary>
        /// Occurs as programming goes on.
        /// </summary>
        event EventHandler<ProgressionEventArgs> ProgressChanged;

        /// <summary>
        /// Programs a test mode (MMOS) image and boots it.
        /// </summary>
        /// <param name="imageFilePath">The image file.</param>
        void ProgramMmosImage(string imageFilePath);

        /// <summary>
        /// Programs a phone image.
        /// </summary>
        /// <param name="imageFilePath">The image file (.ffu).</param>
        /// <param name="verify">Whether to verify it.</param>
        /// <param name="toFactory">Whether it is a factory image.</param>
        /// <param name="skipPartitionSizeCheck">Whether to skip the partition size check.</param>
        /// <param name="keepCalibration">Whether to keep the calibration.</param>
        /// <param name="reserved">Not used.</param>
        /// <param name="eraseUserArea">Whether to erase the user area.</param>
        void Program(string imageFilePath, bool verify, bool toFactory, bool skipPartitionSizeCheck, bool keepCalibration, bool reserved, bool eraseUserArea);
    }

    /// <summary>
    /// The flash application over a Murzim connection.
    /// </summary>
    public sealed class MurzimFlashApp : IMurzimFlashApp
    {
        /// <summary>
        /// The size of a block sent to the phone.
        /// </summary>
        private const int BlockSize = 65536;

        /// <summary>
        /// The talk with the phone.
        /// </summary>
        private readonly MurzimApp app;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimFlashApp"/> class.
        /// </summary>
        /// <param name="connection">The connection to the phone.</param>
        private MurzimFlashApp(IMurzimConnection connection)
        {
            this.app = new MurzimApp(connection);
        }

        /// <summary>
        /// Occurs after each block programmed.
        /// </summary>
        public event EventHandler<ProgressionEventArgs> ProgressChanged;

        /// <summary>
        /// Creates a flash application component for the connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns>The component; call Initialize before use.</returns>
        public static IMurzimFlashApp CreateInstance(IMurzimConnection connection)
        {
            return new MurzimFlashApp(connection);
        }

        /// <summary>
        /// Opens the connection's messaging.
        /// </summary>
        public void Initialize()
        {
            this.app.Initialize();
        }

        /// <summary>
        /// Releases the messaging.
        /// </summary>
        public void Release()
        {
            this.app.Release();
        }

        /// <summary>
        /// Programs a test mode (MMOS) image; the phone then boots it and comes back in test mode.
        /// </summary>
        /// <param name="imageFilePath">The image file.</param>
        public void ProgramMmosImage(string imageFilePath)
        {
            this.ProgramFile("ProgramMmosImage", imageFilePath, new JObject());
            this.app.Reboot("BootMmos", null, "Test");
        }

        /// <summary>
        /// Programs a phone image; the phone stays in the flash application.
        /// </summary>
        /// <param name="imageFilePath">The image file (.ffu).</param>
        /// <param name="verify">Whether to verify it.</param>
        /// <param name="toFactory">Whether it is a factory image.</param>
        /// <param name="skipPartitionSizeCheck">Whether to skip the partition size check.</param>
        /// <param name="keepCalibration">Whether to keep the calibration.</param>
        /// <param name="reserved">Not used.</param>
        /// <param name="eraseUserArea">Whether to erase the user area.</param>
        public void Program(string imageFilePath, bool verify, bool toFactory, bool skipPartitionSizeCheck, bool keepCalibration, bool reserved, bool eraseUserArea)
        {
            this.ProgramFile("Program", imageFilePath, new JObject { { "Verify", verify }, { "ToFactory", toFactory }, { "EraseUserArea", eraseUserArea } });
        }

        /// <summary>
        /// Sends the request and then the file in blocks, reporting the progress after each.
        /// </summary>
        /// <param name="method">The request's name.</param>
        /// <param name="imageFilePath">The file.</param>
        /// <param name="parameters">The request's parameters.</param>
        private void ProgramFile(string method, string imageFilePath, JObject parameters)
        {
            if (!File.Exists(imageFilePath))
            {
                throw new FileNotFoundException("The image file does not exist: " + imageFilePath, imageFilePath);
            }

            var image = File.ReadAllBytes(imageFilePath);
            parameters.Add("File", Path.GetFileName(imageFilePath));
            parameters.Add("Size", image.Length);
            this.app.Send(method, parameters);
            for (var offset = 0; offset < image.Length || offset == 0; offset += BlockSize)
            {
                var block = new byte[Math.Min(BlockSize, image.Length - offset)];
                Array.Copy(image, offset, block, 0, block.Length);
                this.app.Send(block);
                var handler = this.ProgressChanged;
                if (handler != null)
                {
                    handler(this, new ProgressionEventArgs(image.Length == 0 ? 100 : 100.0 * (offset + block.Length) / image.Length));
                }
            }
        }
    }
}
