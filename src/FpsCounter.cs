/*
 * Shows the current, average and minimum frame rate. Every frame stores an instantaneous rate in a
 * 60-slot ring buffer. Every 0.25 s of unscaled time the labels refresh from that buffer and from
 * the frames counted since the previous refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class FpsCounter : MonoBehaviour
{
    private const float Frequency = 0.25f;
    private const int FrameRange = 60;

    [SerializeField] private Text _currentFpsText;
    [SerializeField] private Text _averageFpsText;
    [SerializeField] private Text _minFpsText;

    private float _lastCountTime;
    private float _nextCountTime;
    private int _frames;

    private float[] _fpsBuffer;
    private int _fpsBufferIndex;

    private float _minFps;
    private float _avgFps;

    private int _index;
    private float _sum;
    private float _lowest;
    private float _tempFps;

    private void Start()
    {
        _lastCountTime = Time.unscaledTime;
        _nextCountTime = Time.unscaledTime;

        _frames = Time.frameCount;

        InitializeBuffer();
    }

    private void Update()
    {
        UpdateBuffer();

        if (Time.unscaledTime < _nextCountTime)
            return;

        CalculateFps();

        // Divides the frames since the last refresh by the time elapsed, so 15 frames in 0.25 s
        // gives 60.
        var currentFps = (Time.frameCount - _frames) / (Time.unscaledTime - _lastCountTime);

        Display(_currentFpsText, currentFps);
        Display(_averageFpsText, _avgFps);
        Display(_minFpsText, _minFps);

        _lastCountTime = Time.unscaledTime;
        // Advancing the schedule by a fixed step keeps refreshes on a 0.25 s grid. After a long
        // stall, consecutive frames refresh until the schedule catches up.
        _nextCountTime = _nextCountTime + Frequency;
        _frames = Time.frameCount;
    }

    private void InitializeBuffer()
    {
        _fpsBuffer = new float[FrameRange];
        _fpsBufferIndex = 0;
    }

    private void UpdateBuffer()
    {
        _fpsBuffer[_fpsBufferIndex++] = 1f / Time.unscaledDeltaTime;

        if (_fpsBufferIndex >= FrameRange)
            _fpsBufferIndex = 0;
    }

    private void CalculateFps()
    {
        _sum = 0;
        // Starting at int.MaxValue means any sample is lower. Slots not yet written stay 0 and
        // pull the minimum and the average down.
        _lowest = int.MaxValue;
        _index = 0;

        while (_index < FrameRange)
        {
            _tempFps = _fpsBuffer[_index];

            _sum += _tempFps;

            if (_tempFps < _lowest)
                _lowest = _tempFps;

            _index++;
        }

        _avgFps = _sum / FrameRange;
        _minFps = _lowest;
    }

    private void Display(Text label, float fps)
    {
        label.text = fps.ToString("F1");
    }
}
