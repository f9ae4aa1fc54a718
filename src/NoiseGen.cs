using UnityEngine;

public static class NoiseGen
{
    /// <summary>
    /// Generate random 2d offset with shake
    /// </summary>
    /// <param name="amplitude">How big should be the maximum camera shift</param>
    /// <param name="frequency">How fast the camera shifts positions</param>
    /// <param name="persistance">How much each further octave contributes to the shake</param>
    /// <param name="burstFrequency">How often the camera is shaking violently, higher values lead to more frequent bursts</param>
    /// <returns>New 2d position</returns>
    public static Vector2 Shake2D(float amplitude, float frequency, int octaves, float persistance, float lacunarity, float burstFrequency, int burstContrast, float time)
    {
        float value1 = 0;
        float value2 = 0;
        float total = 1;
        float dynamicFrequency = frequency;
        float sum = 0f;

        // We add burst to shake the camera sometimes
        // For how each octave is being calculated see here:
        // https://digitalcommons.usmma.edu/cgi/viewcontent.cgi?referer=https://www.google.com/&httpsredir=1&article=1083&context=maer_conference
        float dynamicBurstFreq = time / (1f - burstFrequency);
        float burst = Mathf.PerlinNoise(dynamicBurstFreq, dynamicBurstFreq);

        burst = Mathf.Pow(burst, burstContrast);
        for(int i = 0; i < octaves; ++i)
        {
            float dynamicTime = time / (1 - dynamicFrequency) / 10;
            float noise1 = Mathf.PerlinNoise(dynamicTime, 0.5f);
            float noise2 = Mathf.PerlinNoise(0.5f, dynamicTime);

            // Normalize
            noise1 = (noise1 + 0.0352f) * 2 - 1;
            noise2 = (noise2 + 0.0345f) * 2 - 1;

            value1 += noise1 * total;
            value2 += noise2 * total;
            sum += total;
            total *= persistance;
            dynamicFrequency *= lacunarity;
        }

        value1 *= burst;
        value2 *= burst;
        value1 /= sum;
        value2 /= sum;
        value1 *= amplitude;
        value2 *= amplitude;

        return new Vector2(value1, value2);
    }
}
