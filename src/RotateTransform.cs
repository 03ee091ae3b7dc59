/*
 * Rotates configured transforms around Z in two ways: a DOTween tween in Rotate, or
 * RotateWithBack, a coroutine that turns forward by some degrees, turns back, and snaps to the
 * starting rotation. Start records each initial rotation and, after one second, samples
 * Time.deltaTime over 100 frames. The average becomes the fixed per-frame step the coroutine uses;
 * until sampling completes, RotateWithBack uses the current frame's deltaTime instead. Only one
 * RotateWithBack runs at a time, because each call stops the previous one by name and reuses a
 * single CoroutineDataBox.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using ZendaRa;

public class RotateTransform : MonoBehaviour
{
    public Transform[] Transform = null;
    private Vector3[] vec;
    private Quaternion[] initRotation;
    private CoroutineDataBox coroutineDataBox;
    private float deltaTime;
    private int currentSamplingCount;
    private float[] deltaTimeSample;
    private int samplingCount = 100;

    private void Start()
    {
        vec = new Vector3[Transform.Length];
        initRotation = new Quaternion[Transform.Length];
        deltaTimeSample = new float[samplingCount];
        coroutineDataBox = new CoroutineDataBox();
        for (int i = 0; i < Transform.Length; i++)
        {
            initRotation[i] = Transform[i].rotation;
        }
        StartCoroutine(SamplingDeltaTime());
    }

    
    //采样稳定下来后获取平均个稳定的deltaTime,毕竟开始玩家的机体很有较慢等现象
    IEnumerator SamplingDeltaTime()
    {
        // Waits one second, then stores one deltaTime sample per frame; the mean of all samples
        // replaces deltaTime at the end.
        yield return Yielders.GetWaitForSeconds(1);
        for (int i = 0; i < samplingCount; i++)
        {
            yield return null;
            deltaTimeSample[i] = Time.deltaTime;
            currentSamplingCount = i;
        }
        deltaTime = 0;
        for (int i = 0; i < samplingCount; i++)
        {
            deltaTime += deltaTimeSample[i];
        }
        deltaTime = deltaTime / samplingCount;
    }

    //dotween
    public void Rotate(int index, float degree, float duration)
    {
        Transform[index].DORotate(new Vector3(0, 0, degree), duration);
    }

    public void RotateWithBack(int index, float degree, float forwardDuration, float backDuration,
        bool transformIsOverturned = false)
    {
        // currentSamplingCount reaches samplingCount - 1 only with the last sample. Before that,
        // each call takes the current frame's deltaTime as its step.
        if(currentSamplingCount < samplingCount - 1)
            deltaTime = Time.deltaTime;
        // Stopping by string only affects coroutines started with the same string, which is how
        // rotateWithBack is started below.
        StopCoroutine("rotateWithBack");
        // Snaps to the start rotation, or to its mirrored Z angle when overturned, so an
        // interrupted swing does not carry over into the next one.
        if (transformIsOverturned)
            Transform[index].rotation = Quaternion.Euler(new Vector3(0, 0, -initRotation[index].eulerAngles.z));
        else
        {
            Transform[index].rotation = initRotation[index];
        }
        coroutineDataBox.Clear();
        coroutineDataBox.index = index;
        coroutineDataBox.degree = degree;
        coroutineDataBox.forwardDuration = forwardDuration;
        coroutineDataBox.backDuration = backDuration;
        coroutineDataBox.transformIsOverturned = transformIsOverturned;
        StartCoroutine("rotateWithBack", coroutineDataBox);
    }

    /// <summary>
    /// 短时间内旋转一个角度
    /// </summary>
    /// <param name="coroutineDataBox">旋转参数</param>
    /// <returns></returns>
    IEnumerator rotateWithBack(CoroutineDataBox coroutineDataBox)
    {
        // Step per frame = degree / duration × deltaTime. For example, 30 degrees over 0.5 with
        // deltaTime 1/60 turns 1 degree per frame.
        vec[coroutineDataBox.index] = new Vector3(0, 0, coroutineDataBox.degree / coroutineDataBox.forwardDuration * deltaTime);
        // The countdown subtracts the same fixed step each frame, so the frame count, not real
        // time, fixes the total turn: 0.5 at 1/60 takes 30 frames.
        while (coroutineDataBox.forwardDuration > 0)
        {
            coroutineDataBox.forwardDuration -= deltaTime;
            Transform[coroutineDataBox.index].Rotate(vec[coroutineDataBox.index]);
            yield return null;
        }
        vec[coroutineDataBox.index] = new Vector3(0, 0, coroutineDataBox.degree / coroutineDataBox.backDuration * deltaTime);
        while (coroutineDataBox.backDuration > 0)
        {
            coroutineDataBox.backDuration -= deltaTime;
            Transform[coroutineDataBox.index].Rotate(-vec[coroutineDataBox.index]);
            yield return null;
        }
        // Ends on the same start rotation that was restored when the call began.
        if (coroutineDataBox.transformIsOverturned)
            Transform[coroutineDataBox.index].rotation = Quaternion.Euler(new Vector3(0, 0, -initRotation[coroutineDataBox.index].eulerAngles.z));
        else
        {
            Transform[coroutineDataBox.index].rotation = initRotation[coroutineDataBox.index];
        }
    }

    //传递这种复杂数据,装箱拆箱,针对自己写系统
    private class CoroutineDataBox
    {
        public int index;
        public float degree;
        public float forwardDuration;
        public float backDuration;
        public bool transformIsOverturned;
        public CoroutineDataBox() { }
        /// <summary>
        /// Resets every field. The coroutine consumes both durations as countdowns, so the box must
        /// be refilled before each run.
        /// </summary>
        public void Clear()
        {
            index = 0;
            degree = 0;
            forwardDuration = 0;
            backDuration = 0;
            transformIsOverturned = false;
        }
    }
}
