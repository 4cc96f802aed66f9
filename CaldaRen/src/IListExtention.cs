using System;
using System.Collections.Generic;
using System.Linq;

namespace CaldaRen
{
    public static class IListExtention
    {
        /// <summary>
        /// Sorts in place by emptying the list and refilling it, so the list must support RemoveAt
        /// and Add, which excludes arrays.
        /// </summary>
        public static void StableSort<T>(this IList<T> iList, Comparison<T> comparisonFunction)
        {
            if (iList.Count <= 1)
                return;

            List<List<T>> runsOfValues = new List<List<T>>();
            // The list is cut into ascending runs. Using <= 0 keeps equal neighbours in one run,
            // which preserves their order. For example, 3,5,5,2,4 becomes the runs [3,5,5] and
            // [2,4].
            while (iList.Count > 0)
            {
                List<T> run = new List<T>();
                do
                {
                    run.Add(iList[0]);
                    iList.RemoveAt(0);
                } while (iList.Count > 0 && comparisonFunction(run[run.Count - 1], iList[0]) <= 0);
                runsOfValues.Add(run);
            }

            while (runsOfValues.Count > 1)
            {
                // Each pass merges neighbouring pairs into the left run and drops the right one;
                // the index step then skips to the next unmerged run.
                for (int index = 0; index < runsOfValues.Count - 1; index++)
                {
                    StableMerge(runsOfValues[index], runsOfValues[index + 1], comparisonFunction);
                    runsOfValues.RemoveAt(index + 1);
                }
            }

            // Once one run is left, it holds every item in sorted order and is copied back into
            // the emptied list.
            foreach (T value in runsOfValues[0])
            {
                iList.Add(value);
            }
        }

        private static void StableMerge<T>(List<T> leftRun, List<T> rightRun, Comparison<T> comparisonFunction)
        {
            List<T> mergedList = new List<T>();

            while (leftRun.Count > 0 && rightRun.Count > 0)
            {
                // On ties the value from leftRun is taken first; leftRun always comes earlier in the
                // input, so equal items stay in order.
                if (comparisonFunction(leftRun[0], rightRun[0]) <= 0)
                {
                    mergedList.Add(leftRun[0]);
                    leftRun.RemoveAt(0);
                }
                else
                {
                    mergedList.Add(rightRun[0]);
                    rightRun.RemoveAt(0);
                }
            }

            mergedList.AddRange(leftRun);
            mergedList.AddRange(rightRun);

            leftRun.Clear();
            rightRun.Clear();

            // The merged result goes into leftRun so the caller's run entry now holds it; rightRun is
            // left empty for removal.
            leftRun.AddRange(mergedList);
        }
    }
}
