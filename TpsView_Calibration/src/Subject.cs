/*
 * Keeps a list of observers, each added at most once, and calls Update on each in the order they
 * were attached whenever Notify runs.
 */
using System;
using System.Collections;

namespace TpsView_Calibration
{
    abstract class Subject
    {
        private ArrayList observers = new ArrayList();

        protected Subject() { }

        public void Attach(IObserver observer)
        {
            if (!observers.Contains(observer))
            {
                observers.Add(observer);
            }
        }

        public void Detach(IObserver observer)
        {
            observers.Remove(observer);
        }

        public void Notify()
        {
            // Observers must not attach or detach from inside Update, because changing the
            // ArrayList while it is being enumerated makes this loop throw.
            foreach (IObserver observer in observers)
            {
                observer.Update();
            }
        }
    }
}
