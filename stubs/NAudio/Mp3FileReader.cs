// Stand-in for NAudio's Mp3FileReader (Windows ACM codec): decodes MP3 with NLayer into IEEE float samples.
using System.IO;
using NLayer;

namespace NAudio.Wave
{
    public class Mp3FileReader : WaveStream
    {
        readonly MpegFile file;

        public Mp3FileReader(Stream inputStream)
        {
            file = new MpegFile(inputStream);
            // NAudio's own reader reports 16-bit PCM here, so code reading through this stub gets
            // 4-byte float samples instead.
            WaveFormat = WaveFormat.CreateIeeeFloatWaveFormat(file.SampleRate, file.Channels);
        }

        public override WaveFormat WaveFormat { get; }

        public override long Length => file.Length;

        public override long Position
        {
            get => file.Position;
            set => file.Position = value;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return file.ReadSamples(buffer, offset, count);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                file.Dispose();
            base.Dispose(disposing);
        }
    }
}
