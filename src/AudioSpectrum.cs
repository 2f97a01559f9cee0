/*
 * Reads the listener's 1024-bin spectrum and folds it into octave-wide bands, each holding the
 * peak bin value. It then checks band 2 against two thresholds to reset a note timer. Start sizes
 * the band array by halving the bin count down to one and builds an on-screen timer text, and
 * Check refills the bands from fresh spectrum data. With the debug flag set, Start also creates a
 * sphere and label per band, and Check moves the spheres to band heights and shows a rolling
 * history of band 2.
 */
using UnityEngine;


public class AudioSpectrum : MonoBehaviour
{

    private const float FREQ_CHANGE_TOLERANCE = 0.1f;
    private const int BAND_INDEX = 2;
    public float MIN_TIME_CHORDS = 1f;
    public float MAX_VALUE_THRESHOLD = 0.6f;
    /// <summary>
    /// Unity's GetSpectrumData needs a power-of-two length from 64 to 8192.
    /// </summary>
    private float[] freqData = new float[1024];
    private float noteTimer;
    private float overallTimer;

    private AudioListener listener;
    private float[] band;

    private float[] lastTenBands;
    private GameObject[] g;

    private GameObject[] labelsGameObjects;
    private GUIText[] labels;

    private GUIText timer;

    private bool _DEBUG_MODE = false;

    void Start()
    {
        PrepareAudioSpectrum();
    }

    void PrepareAudioSpectrum()
    {
        // Counts how many halvings the length survives: 1024 halves ten times to reach 1, the next
        // halving gives 0 and breaks, so i is 10 and there are 11 bands.
        int N = freqData.Length;
        int i = 0;
        for (int n = 0; n < freqData.Length; n++)
        {
            N /= 2;
            if (N < 1f)
                break;
            i++;
        }
        band = new float[i + 1];

        if (_DEBUG_MODE)
        {
            lastTenBands = new float[i + 1];
            g = new GameObject[i + 1];
            labelsGameObjects = new GameObject[i + 1];
            labels = new GUIText[i + 1];
        }

        timer = (GUIText)new GameObject("Timer").AddComponent(typeof(GUIText));
        timer.gameObject.transform.position = new Vector3(.5f, 0.8f, 0f);
        timer.material.color = Color.black;

        for (int k = 0; k < band.Length; k++)
        {
            band[k] = 0f;
            if (_DEBUG_MODE)
            {
                lastTenBands[k] = 0f;
                g[k] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                g[k].transform.position = new Vector3(k, 0f, 0f);
                g[k].name = "Sphere " + k.ToString();

                labelsGameObjects[k] = new GameObject("Label " + k.ToString());
                labelsGameObjects[k].transform.position = new Vector3(.5f, 0.75f - (0.05f * k), 0f);
                labels[k] = (GUIText)labelsGameObjects[k].AddComponent(typeof(GUIText));
                labels[k].material.color = Color.black;


            }
        }
    }

    void Check()
    {
        AudioListener.GetSpectrumData(freqData, 0, FFTWindow.Rectangular);

        int j = 0;
        // Band j takes the peak of bins 2^j-1 through 2^(j+1)-2, so band 0 is bin 0, band 1 is
        // bins 1 to 2 and band 2 is bins 3 to 6; the last band gets only bin 1023.
        int k = 2;
        for (int i = 0; i < freqData.Length; i++)
        {
            float value = freqData[i];
            float bandValue = band[j];
            band[j] = value > bandValue ? value : bandValue;

            // Reaching bin k-2 closes the current band, moves to the next one and doubles k for
            // its upper edge.
            if (i > k - 3)
            {
                // lastTenBands is only allocated in debug mode, and only its labels read it.
                if (_DEBUG_MODE && j == 2)
                {
                    //Insert at the first position
                    lastTenBands[0] = band[j];
                    float temp = lastTenBands[0];
                    for (int h = 1; h < lastTenBands.Length; h++)
                    {
                        float temp1 = lastTenBands[h];
                        lastTenBands[h] = temp;
                        temp = temp1;
                    }
                }

                j++;
                k *= 2;

                //color to test
                if (_DEBUG_MODE)
                {
                    Vector3 vc = g[(j)].transform.position;
                    vc.y = band[j] * 32;
                    g[j].transform.position = vc;
                    labels[j].text = "Band 2 freq " + lastTenBands[j].ToString("0.0000");
                }

                // Each band after the first is zeroed here, just before its first bin, so its peak
                // starts fresh on every call.
                band[j] = 0f;
            }
        }


        noteTimer += Time.deltaTime;


        timer.text = overallTimer.ToString();
        // Above MAX_VALUE_THRESHOLD (0.6 by default) band 2 counts as a struck note and noteTimer
        // restarts at zero; below FREQ_CHANGE_TOLERANCE it is set to MIN_TIME_CHORDS; values in
        // between leave it accumulating frame time.
        if (band[2] > MAX_VALUE_THRESHOLD)
        {
            Debug.Log("Note reached with maxValue:" + band[2] + "& noteTimer " + overallTimer.ToString("0.00"));
            noteTimer = 0f;
		}
		else if(band[2] < FREQ_CHANGE_TOLERANCE)
		{
            noteTimer = MIN_TIME_CHORDS;
		}
    }
}
