/*
 * Runs queued callbacks one after another: each step receives this Await and passes control on by
 * calling Done, which dequeues and runs the next step, while Result carries a value between steps.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SudoNsb
{
    public class Await
    {
        readonly Queue<Action<Await>> _steps = new Queue<Action<Await>>();

        public object Result;

        public Await AddAw(Action<Await> fn)
        {
            _steps.Enqueue(fn);
            return this;
        }

        public Await AddAw(Action<Await, object> fn, object arg) => AddAw(aw => fn(aw, arg));
        public Await AddAw(Action<Await, Action<Pop>> fn, Action<Pop> arg) => AddAw(aw => fn(aw, arg));
        public Await AddDx(Action<Await> fn) => AddAw(aw => { fn(aw); aw.Done(); });

        public Await WaitDx(Func<bool> test) => AddAw(async aw =>
        {
            while (!test()) await Task.Delay(50);
            aw.Done();
        });

        public void Commit(Await awp = null)
        {
            // Queued last, so awp resumes only once every earlier step has called Done; the Done
            // call below starts the first step.
            AddAw(aw => awp?.Done());
            Done();
        }

        public void Done()
        {
            if (_steps.Count > 0) _steps.Dequeue()(this);
        }

        public void Abort() => _steps.Clear();

        public static void RequireResultAw(Await aw, object value)
        {
            // A mismatch skips Done, so the rest of the chain never runs.
            if (Equals(aw.Result, value)) aw.Done();
        }
    }
}
