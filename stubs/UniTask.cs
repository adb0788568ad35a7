/*
 * Stand-in for Cysharp's UniTask, which the package registry does not serve: WaitUntil as an
 * awaitable whose condition the frame loop checks from the next frame on, with no threads.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public struct UniTask : INotifyCompletion
    {
        Func<bool> condition;

        public static UniTask WaitUntil(Func<bool> predicate) => new UniTask { condition = predicate };

        public UniTask GetAwaiter() => this;
        public bool IsCompleted => false;
        public void GetResult() { }
        public void OnCompleted(Action continuation) => engine.wait_until(condition, continuation);
    }
}
