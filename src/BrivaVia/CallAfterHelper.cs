/*
 * Queues actions until Done is set; while Done is true, CallAfter runs an action at once instead
 * of queuing it. The owner sets Done and then calls AfterCall to run and clear what was queued
 * before.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BrivaVia
{
    public class CallAfterHelper
    {
        private List<System.Action> callAfter = new List<System.Action>();
        public bool Done { get; set; }

        public void CallAfter(System.Action action)
        {
            if (Done)
            {
                action();
            }
            else
            {
                callAfter.Add(action);
            }
        }

        public void AfterCall()
        {
            // Setting Done does not flush the queue by itself; only AfterCall runs the queued
            // actions, in the order they were added.
            foreach (System.Action action in callAfter)
            {
                action();
            }
            callAfter.Clear();
        }
    }
}
