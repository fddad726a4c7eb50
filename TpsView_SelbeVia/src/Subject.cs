/*
 * Keeps an ordered observer list and calls Update on each, in attach order, whenever Notify runs;
 * Attach skips an observer already present, and Detach of an absent one does nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace TpsView_SelbeVia
{
    abstract class Subject
    {
        // 存放观察者
        private ArrayList observers = new ArrayList();

        // 安装观察者
        public void Attach(IObserver observer)
        { 
            if(!observers.Contains(observer))
                    observers.Add(observer);
        }

        // 卸载观察者
        public void Detach(IObserver observer)
        {
            observers.Remove(observer);
        }

        // 通知所有观察者
        public void Notify()
        {
            foreach (IObserver observer in observers)
            {
                // 调用观察者的Update方法
                observer.Update();
            }
        }
    }
}
