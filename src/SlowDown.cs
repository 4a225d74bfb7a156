/*
 * Produces a speed that falls linearly from an initial value to zero. Update reads Time.deltaTime,
 * so it is meant to be called once per frame.
 */
using UnityEngine;
public class SlowDown
{
    /// <summary>
    /// 速度衰减比例
    /// </summary>
    float slowRate;

    /// <summary>
    /// 初始速度
    /// </summary>
    float initSpeed;

    /// <summary>
    /// 开始计时
    /// </summary>
    float timeCount;

    /// <summary>
    /// 当前速度
    /// </summary>
    float curSpeed;

    public SlowDown(float _disLength, float _initSpeed)
    {
        Init(_disLength, _initSpeed);
    }

    public void Init(float _disLength, float _initSpeed)
    {
        initSpeed = _initSpeed;

        // The rate is 3v²/(2d). For example, v = 10 and d = 15 give 10 per second, so the speed
        // reaches 0 after 1 second, having covered v²/(2·rate) = 5, a third of d.
        slowRate = (3 * _initSpeed * _initSpeed) / 2 / _disLength;

        timeCount = 0;
        curSpeed = 0;
    }

    public float Update()
    {
        timeCount += Time.deltaTime;

        curSpeed = initSpeed - timeCount * slowRate;

        // The clamp keeps the speed at 0 once the elapsed time passes initSpeed / slowRate.
        return (curSpeed > 0 ? curSpeed : 0);

    }
}
