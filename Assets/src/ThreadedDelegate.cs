/*
 * Runs callbacks at chosen times and places: loop functions called from Update, FixedUpdate or
 * LateUpdate until they return false, delayed, next-frame and repeating routines, and jobs on one
 * background thread whose results come back to the main thread. A single persistent instance is
 * created lazily through Instance, and its Awake starts the worker thread, so queued worker jobs
 * wait until an instance exists. Worker jobs pass through workerThreadInvoke, which the worker
 * thread drains about every millisecond. Main-thread callbacks pass through mainThreadInvoke,
 * which FixedUpdate drains. Scheduled routines are pooled CancelableRoutine objects tracked in
 * runningRoutines until they finish or are canceled, then returned to the pool.
 */
using TorlaNex.RocketBoy.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

public class ThreadedDelegate : MonoBehaviour
{
    /// <summary>
    /// Serves two purposes: the number of exceptions a loop function may throw before it is
    /// dropped, and the initial size passed to the CancelableRoutine pool.
    /// </summary>
    private const int methodFailAllowance = 10;
    
    /// <summary>
    /// Each routine handed out by ExecuteTick, ExecuteNextFrame or ExecuteDelayed is added here and
    /// removed when it completes or is dropped after cancellation; CancelAll searches this set by
    /// tag.
    /// </summary>
    private static HashSet<CancelableRoutine> runningRoutines = new HashSet<CancelableRoutine>();

    /// <summary>
    /// Cross-thread queues: the first can be filled from any thread and is drained by the worker
    /// thread; the second is filled (often by worker jobs) and drained on the main thread in
    /// FixedUpdate.
    /// </summary>
    private static ThreadSafeQueue<Action> workerThreadInvoke = new ThreadSafeQueue<Action>();
    private static ThreadSafeQueue<Action> mainThreadInvoke = new ThreadSafeQueue<Action>();

    private static ThreadedDelegate mInstance;
    private static Thread workerThread;

    public static ThreadedDelegate Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Creates the host object on first access and keeps it across scene loads; its
                // Awake runs during AddComponent and starts the worker thread.
                mInstance = new GameObject("ThreadedDelegate").AddComponent<ThreadedDelegate>();
                DontDestroyOnLoad(mInstance.gameObject);
            }
            return mInstance;
        }
    }

    private List<UpdateFunction> functions = new List<UpdateFunction>(20);
    private List<UpdateFunction> fixedFunctions = new List<UpdateFunction>(20);
    private List<UpdateFunction> lateFunctions = new List<UpdateFunction>(20);
    /// <summary>
    /// Routines timed on scaled Time.time, compared against invokeTime in Update; ticking and
    /// unscaled routines use coroutines instead.
    /// </summary>
    private List<CancelableRoutine> waitingRoutines = new List<CancelableRoutine>(20);

    private void Awake()
    {
        // The thread runs WorkerThreadUpdate until OnDestroy or OnApplicationQuit aborts it.
        workerThread = new Thread(WorkerThreadUpdate);
        workerThread.Start();

        ObjectPool<CancelableRoutine>.InitPool(methodFailAllowance);
        OnGUIModularDebugger.AddModule("ThreadedDelegate", DrawDebug);
    }

    private void Update()
    {
        //Update Functions
        for(int i = functions.Count - 1; i >= 0; i--)
        {
            // Walking from the end lets RemoveAt drop an entry without skipping the next one; a
            // function leaves the list when it returns false or has thrown methodFailAllowance
            // times.
            if (ExecuteUpdateFunction(functions[i]) == false)
                functions.RemoveAt(i);
        }
        
        //Update waiting routines
        float time = Time.time;
        // A routine fires on the first Update whose Time.time reaches invokeTime, so its delay is
        // rounded up to a frame. A canceled routine is dropped without running; either way it
        // leaves both collections and goes back to the pool.
        for (int i = waitingRoutines.Count - 1; i >= 0; i--)
        {
            var routine = waitingRoutines[i];
            if(routine.canceled)
            {
                waitingRoutines.RemoveAt(i);
                runningRoutines.Remove(routine);
                ObjectPool<CancelableRoutine>.Return(routine);
            }
            else if(time >= routine.invokeTime)
            {
                // Logging the exception here means the routine is still removed and pooled, and
                // the remaining routines in this frame still run.
                try
                {
                    routine.action?.Invoke();
                }
                catch (Exception e)
                {
                    GLog.LogException(e);
                }

                waitingRoutines.RemoveAt(i);
                runningRoutines.Remove(routine);
                ObjectPool<CancelableRoutine>.Return(routine);
            }
        }
    }

    private void FixedUpdate()
    {
        //Update fixed functions
        for(int i = fixedFunctions.Count - 1; i >= 0; i--)
        {
            if (ExecuteUpdateFunction(fixedFunctions[i]) == false)
                fixedFunctions.RemoveAt(i);
        }

        //Main thread execution
        while(mainThreadInvoke.Count > 0)
        {
            // Draining until empty means actions enqueued during the drain, by the worker thread
            // or by an action itself, also run in this call. Actions wait for the next physics
            // step, which can be zero or several per rendered frame. An exception is not caught
            // here, so it ends this drain and the rest wait for the next FixedUpdate.
            var action = mainThreadInvoke.DequeueSafe();
            if (action != null)
                action.Invoke();
            else
                GLog.LogWarning("Null action in main thread queue");
        }
    }

    private void LateUpdate()
    {
        //Update late functions
        for (int i = lateFunctions.Count - 1; i >= 0; i--)
        {
            if (ExecuteUpdateFunction(lateFunctions[i]) == false)
                lateFunctions.RemoveAt(i);
        }
    }

    /// <summary>
    /// Returns the function's own result on success. On an exception it logs and counts the
    /// failure, keeping the function until the count reaches methodFailAllowance: failureCount
    /// going from 9 to 10 returns false. Successes never reset the count, so failures add up over
    /// the function's whole life.
    /// </summary>
    private bool ExecuteUpdateFunction(UpdateFunction func)
    {
        try
        {
            return func.function();
        }
        catch(Exception e)
        {
            GLog.LogException(e);
            func.failureCount++;

            if(func.failureCount >= methodFailAllowance)
            {
                GLog.LogErrorFormat("Method {0} failed {1} times, removing from update", func.function.Method.Name, methodFailAllowance);
                return false;
            }
            return true;
        }
        finally
        {
        }
    }

    private void OnDestroy()
    {
        // Shares the shutdown path with OnApplicationQuit so the worker thread is stopped
        // whichever of the two runs first.
        OnApplicationQuit();
    }

    private void OnApplicationQuit()
    {
        // Clearing the static reference makes the second of the two shutdown calls do nothing.
        if(workerThread != null)
        {
            workerThread.Abort();
            workerThread = null;
        }
    }

    /// <summary>
    /// Registered in Awake as a debug module; appends one count per line.
    /// </summary>
    private void DrawDebug(System.Text.StringBuilder sb)
    {
        sb.AppendLine($"Running Routines: {runningRoutines.Count}");
        sb.AppendLine($"Running Functions: {functions.Count}");
        sb.AppendLine($"Running Fixed Functions: {fixedFunctions.Count}");
        sb.AppendLine($"Running Late Functions: {lateFunctions.Count}");
        sb.AppendLine($"Waiting Routines: {waitingRoutines.Count}");
    }

    public static void Init()
    {
        // ExecuteNextFrame touches Instance, so the singleton and its worker thread exist after
        // this call; the log line itself appears once Update processes the waiting routine.
        ExecuteNextFrame(() => GLog.Log($"{Instance.GetType().Name} initialized"));
    }

    public static void InvokeOnMainThread(Action action)
    {
        mainThreadInvoke.EnqueueSafe(action);
    }

    /// <summary>
    /// Runs action on the worker thread and passes its result to onComplete on the main thread at a
    /// FixedUpdate drain. If action throws, the exception is logged and onComplete is not called.
    /// With pushToFront, the pending jobs are moved into a pooled list, the new job is enqueued,
    /// and then the saved jobs are enqueued behind it: pending [A, B] becomes [new, A, B].
    /// </summary>
    public static void ExecuteOnThread<T>(Func<T> action, Action<T> onComplete, bool pushToFront = false)
    {
        PooledList<Action> list = null;
        if(pushToFront)
        {
            list = PooledList<Action>.Get(workerThreadInvoke.CountSafe);
            while(workerThreadInvoke.CountSafe > 0)
                list.Add(workerThreadInvoke.DequeueSafe());
        }

        workerThreadInvoke.EnqueueSafe(() =>
        {
            try
            {
                var result = action();
                InvokeOnMainThread(() => onComplete(result));
            }
            catch(Exception e)
            {
                GLog.LogException(e);
            }
        });

        if(pushToFront)
        {
            for (int i = 0; i < list.Count; i++)
                workerThreadInvoke.EnqueueSafe(list[i]);
            list.ReturnToPool(false);
        }
    }

    /// <summary>
    /// Queues the action with no wrapper of its own. An exception thrown by it is caught by
    /// WorkerThreadUpdate's handler, which also ends that drain pass.
    /// </summary>
    public static void ExecuteOnThread(Action action)
    {
        workerThreadInvoke.EnqueueSafe(action);
    }

    /// <summary>
    /// Each call adds a new entry, so registering the same delegate twice runs it twice per frame.
    /// The function runs on every Update until it returns false.
    /// </summary>
    public static void ExecuteUpdateLoop(Func<bool> function)
    {
        Instance.functions.Add(new UpdateFunction() { function = function });
    }

    /// <summary>
    /// Removes every Update-list entry whose delegate equals function, using delegate equality
    /// (same target and method); the fixed and late lists are not searched.
    /// </summary>
    public static void CancelUpdateLoop(Func<bool> function)
    {
        for(int i = Instance.functions.Count - 1; i >= 0; i--)
        {
            if(Instance.functions[i].function == function)
                Instance.functions.RemoveAt(i);
        }
    }

    /// <summary>
    /// Same contract as ExecuteUpdateLoop, but the function runs from FixedUpdate.
    /// </summary>
    public static void ExecuteFixedUpdateLoop(Func<bool> function)
    {
        Instance.fixedFunctions.Add(new UpdateFunction() { function = function });
    }

    /// <summary>
    /// Same contract as ExecuteUpdateLoop, but the function runs from LateUpdate.
    /// </summary>
    public static void ExecuteLateUpdateLoop(Func<bool> function)
    {
        Instance.lateFunctions.Add(new UpdateFunction() { function = function });
    }

    /// <summary>
    /// Runs action on the main thread after the given coroutine finishes, using WaitRoutine started
    /// on the singleton.
    /// </summary>
    public static void ExecuteAfterRoutine(Coroutine waitRoutine, Action action)
    {
        Instance.StartCoroutine(Instance.WaitRoutine(waitRoutine, action));
    }

    /// <summary>
    /// Calls action every tickRate seconds until about totalTime seconds of ticks have passed; a
    /// totalTime of 0 means it repeats until canceled. Restart on the returned routine resets the
    /// elapsed count.
    /// </summary>
    public static CancelableRoutine ExecuteTick(float totalTime, float tickRate, Action action, string tag = null, bool ignoreTimescale = false)
    {
        var routine = ObjectPool<CancelableRoutine>.Get();
        routine.canceled = false;
        routine.action = action;
        routine.duration = tickRate;
        routine.tag = tag;
        routine.ignoreTimeScale = ignoreTimescale;
        routine.routine = Instance.StartCoroutine(Instance.RoutineTick(routine, totalTime));
        runningRoutines.Add(routine);
        return routine;
    }

    public static CancelableRoutine ExecuteNextFrame(Action action, string tag = null)
    {
        var routine = ObjectPool<CancelableRoutine>.Get();
        routine.canceled = false;
        routine.action = action;
        routine.duration = 0;
        routine.tag = tag;
        // Setting invokeTime one deltaTime ahead aims Update's time check at the following frame:
        // Time.time 10.00 with deltaTime 0.016 gives 10.016.
        routine.invokeTime = Time.time + Time.deltaTime;
        Instance.waitingRoutines.Add(routine);
        runningRoutines.Add(routine);
        return routine;
    }

    /// <summary>
    /// Scaled delays join waitingRoutines and are checked in Update. Unscaled delays run as a
    /// RoutineNoTimescale coroutine measured with realtimeSinceStartup. For example, waitDuration 2
    /// at Time.time 5 gives invokeTime 7.
    /// </summary>
    public static CancelableRoutine ExecuteDelayed(float waitDuration, Action action, string tag = null, bool ignoreTimescale = false)
    {
        var routine = ObjectPool<CancelableRoutine>.Get();
        routine.canceled = false;
        routine.action = action;
        routine.duration = waitDuration;
        routine.tag = tag;
        routine.ignoreTimeScale = ignoreTimescale;
        if(!ignoreTimescale)
        {
            routine.invokeTime = Time.time + routine.duration;
            Instance.waitingRoutines.Add(routine);
        }
        else
            routine.routine = Instance.StartCoroutine(Instance.RoutineNoTimescale(routine));
        
        runningRoutines.Add(routine);
        return routine;
    }

    /// <summary>
    /// Only sets the canceled flag, which also avoids changing runningRoutines while iterating it.
    /// Each routine is removed and pooled later, when Update or its coroutine next checks the flag.
    /// Untagged routines cannot be reached this way.
    /// </summary>
    public static void CancelAll(string tagToCancel)
    {
        if (string.IsNullOrEmpty(tagToCancel))
        {
            GLog.LogWarning("Routines with a null tag object cannot be cancelled with this method.");
            return;
        }

        foreach (var t in runningRoutines)
            if (tagToCancel == t.tag)
                t.Cancel();
    }
    
    private IEnumerator Routine(CancelableRoutine routine)
    {
        yield return Yielders.Seconds(routine.duration);

        while(routine.restarted && !routine.canceled)
        {
            var timeSinceRestart = Time.time - routine.restartTime;
            var timeToWait = routine.duration - timeSinceRestart;
            routine.restarted = false;
            yield return Yielders.Seconds(timeToWait);
        }
        
        if(!routine.canceled)
            try
            {
                routine.action?.Invoke();
            }
            catch (Exception e)
            {
                Console.LogException(e);
            }

        runningRoutines.Remove(routine);
        ObjectPool<CancelableRoutine>.Return(routine);
    }

    /// <summary>
    /// Polls every frame against realtimeSinceStartup, so time scale has no effect. A Restart moves
    /// the start point, giving a full duration again from that frame. Cancellation is checked only
    /// after the wait ends, so a canceled routine stays in runningRoutines until then.
    /// </summary>
    private IEnumerator RoutineNoTimescale(CancelableRoutine routine)
    {
        var t = Time.realtimeSinceStartup;
        while(Time.realtimeSinceStartup - t < routine.duration)
        {
            if(routine.restarted)
            {
                routine.restarted = false;
                t = Time.realtimeSinceStartup;
            }
            yield return null;
        }

        if (!routine.canceled)
            try
            {
                routine.action?.Invoke();
            }
            catch (Exception e)
            {
                Console.LogException(e);
            }

        runningRoutines.Remove(routine);
        ObjectPool<CancelableRoutine>.Return(routine);
    }

    private IEnumerator NextFrameRoutine(CancelableRoutine routine)
    {
        yield return null;
        if (!routine.canceled)
            try
            {
                routine.action?.Invoke();
            }
            catch (Exception e)
            {
                Console.LogException(e);
            }

        runningRoutines.Remove(routine);
        ObjectPool<CancelableRoutine>.Return(routine);
    }

    /// <summary>
    /// Yielding a Coroutine suspends this one until that coroutine completes.
    /// </summary>
    private IEnumerator WaitRoutine(Coroutine waitRoutine, Action action)
    {
        yield return waitRoutine;
        action();
    }

    /// <summary>
    /// Each pass waits one tickRate, runs the action unless canceled, then adds tickRate to the
    /// total. With totalTime 3 and tickRate 1, ticks come at 1, 2 and 3 seconds, and the loop stops
    /// when the total reaches 3. A Restart seen after a tick zeroes the total before the add, so
    /// that tick counts as the first of a fresh run.
    /// </summary>
    private IEnumerator RoutineTick(CancelableRoutine routine, float totalTime)
    {
        float total = 0f;

        // A totalTime of 0 becomes float.MaxValue, so only cancellation ends the loop.
        if (totalTime == 0f)
            totalTime = float.MaxValue;
        
        while (total < totalTime && routine.canceled == false)
        {
            if (routine.ignoreTimeScale)
            {
                // Unscaled ticks are measured with realtimeSinceStartup and polled once per frame.
                var t = Time.realtimeSinceStartup;
                while(Time.realtimeSinceStartup - t < routine.duration)
                    yield return null;
            }
            else
                yield return Yielders.Seconds(routine.duration);

            try
            {
                if(!routine.canceled)
                    routine.action();
            }
            catch (Exception e)
            {
                GLog.LogException(e);
            }

            if (routine.restarted)
            {
                routine.restarted = false;
                total = 0f;
            }
            total += routine.duration;
        }

        runningRoutines.Remove(routine);
        ObjectPool<CancelableRoutine>.Return(routine);
    }

    /// <summary>
    /// Loops for the life of the thread: each pass drains the queue, then sleeps about 1 ms so an
    /// idle thread does not spin. Jobs run one at a time, in queue order, on this single thread, so
    /// a long job delays every later one.
    /// </summary>
    private static void WorkerThreadUpdate()
    {
        while(true)
        {
            try
            {
                //Invoke worker thread
                while (workerThreadInvoke.CountSafe > 0)
                {
                    var action = workerThreadInvoke.DequeueSafe();
                    if (action != null)
                        action();
                    else
                        GLog.LogWarning("Null action in worker thread queue");
                }
            }
            catch(Exception e)
            {
                GLog.LogException(e);
            }

            Thread.Sleep(1);
        }
    }

    /// <summary>
    /// Pairs a loop function with its total exception count for ExecuteUpdateFunction.
    /// </summary>
    private class UpdateFunction
    {
        public Func<bool> function;
        public int failureCount;
    }

    /// <summary>
    /// Handle returned to callers and reused through ObjectPool. After the routine ends, the same
    /// object is reset and can be handed out again by a later Get.
    /// </summary>
    public class CancelableRoutine : IPooledObject
    {
        public bool canceled { get; set; }
        public Coroutine routine { get; set; }

        public Action action { get; set; }
        public float duration { get; set; }

        public string tag { get; set; }

        public float restartTime { get; set; }
        public bool restarted { get; set; }

        public bool ignoreTimeScale { get; set; }

        public float invokeTime { get; set; }

        public void Cancel()
        {
            this.canceled = true;
        }

        /// <summary>
        /// Sets restarted for the coroutine paths and moves invokeTime a full duration past now for
        /// the Update path: duration 2 restarted at Time.time 8 fires at 10.
        /// </summary>
        public void Restart()
        {
            this.restarted = true;
            restartTime = Time.time;
            invokeTime = restartTime + duration;
        }

        public bool isPooled { get; set; }

        public void OnPoppedFromPool()
        {
        }

        /// <summary>
        /// Resets the routine's data so a reused object carries no action, tag or flag from its
        /// previous use.
        /// </summary>
        public void OnPushedToPool()
        {
            this.canceled = false;
            this.routine = null;
            this.action = null;
            this.duration = 0f;
            this.tag = string.Empty;
            this.restartTime = 0f;
            this.restarted = false;
            this.ignoreTimeScale = false;
            this.invokeTime = 0;
        }
    }
}
