/*
 * Reports the time of a wrapped System.Diagnostics.Stopwatch plus a stored offset, so a timer can
 * start from a nonzero value; Start and Stop only drive the inner stopwatch.
 */
using UnityEngine;

// stopwatchに初期値(オフセット)付きのタイムを返してくれるクラス
public class StopWatchWithOffset
{
    // 変数
    private System.Diagnostics.Stopwatch _stopwatch;
    private System.TimeSpan _offsetTimeSpan;

    // プロパティ
    // オフセット値を足した経過時間
    public System.TimeSpan ElapsedTimeSpan
    {
        // Assigning replaces only the offset, and the getter still adds the stopwatch's running
        // time, so setting 5 s while 3 s have elapsed reads back as 8 s.
        set { _offsetTimeSpan = value; }
        get
        {
            return _stopwatch.Elapsed + _offsetTimeSpan;
        }
    }

    // メソッド
    public StopWatchWithOffset(System.TimeSpan offsetElapsedTimeSpan = default(System.TimeSpan))
    {
        _offsetTimeSpan = offsetElapsedTimeSpan;
        _stopwatch = new System.Diagnostics.Stopwatch();
    }

    public void Start()
    {
        _stopwatch.Start();
    }

    public void Stop()
    {
        _stopwatch.Stop();
    }
}
