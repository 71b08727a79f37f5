/*
 * Plays a short scan beep: a square-wave tone stored as an in-memory 16-bit mono PCM WAV. The
 * sound is built once, on first use, and any playback failure is ignored.
 */
using System;
using System.IO;
using System.Media;

namespace TagWatch;

internal static class ScanBeep
{
    private static readonly Lazy<SoundPlayer> Player = new(Create);

    internal static void Play()
    {
        try
        {
            var p = Player.Value;
            // Rewinding the shared stream lets every play start from the beginning.
            if (p.Stream != null) p.Stream.Position = 0;
            p.Play();
        }
        catch { }
    }

    private static SoundPlayer Create()
    {
        var p = new SoundPlayer(new MemoryStream(BuildWav(2600, 90)));
        p.Load();
        return p;
    }

    private static byte[] BuildWav(int frequencyHz, int durationMs)
    {
        const int sampleRate = 44100;
        // 90 ms at 44100 Hz gives 3969 samples, which is 7938 data bytes. The 220-sample edges
        // ramp the amplitude up from zero and back down to it.
        int count = sampleRate * durationMs / 1000;
        const int edge = 220;

        using var mem = new MemoryStream();
        using var w = new BinaryWriter(mem);

        int dataSize = count * sizeof(short);
        w.Write("RIFF"u8);
        w.Write(36 + dataSize);
        w.Write("WAVE"u8);
        w.Write("fmt "u8);
        w.Write(16);
        w.Write((short)1);
        w.Write((short)1);
        w.Write(sampleRate);
        w.Write(sampleRate * 2);
        w.Write((short)2);
        w.Write((short)16);
        w.Write("data"u8);
        w.Write(dataSize);

        // Integer division gives 44100 / 5200 = 8, so the sign flips every 8 samples, which is
        // about 2756 Hz.
        int halfPeriod = sampleRate / (2 * frequencyHz);
        for (int i = 0; i < count; i++)
        {
            double amp = 0.30;
            if (i < edge) amp *= (double)i / edge;
            if (i > count - edge) amp *= (double)(count - i) / edge;
            // Each sample is ±30% of full scale, scaled down further inside the edge ramps.
            short sample = (short)((((i / halfPeriod) % 2 == 0) ? 1 : -1) * amp * short.MaxValue);
            w.Write(sample);
        }
        return mem.ToArray();
    }
}
