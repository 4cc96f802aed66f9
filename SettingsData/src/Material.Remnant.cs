using System;
using System.Collections.Generic;

namespace SettingsData
{
    public partial class Material
    {
        /// <summary>
        /// The outline of a remnant to store in the library: a copy of the leftover's points,
        /// moved so that its lowest x and y are 0 when toOrigin is set (a sheet's width and height
        /// are its largest x and y).
        /// </summary>
        public static IList<double[]> CreateRemnantDescription(IList<double[]> leftOver, bool toOrigin)
        {
            double xmin = 0, ymin = 0;
            if (toOrigin && leftOver.Count > 0)
            {
                xmin = double.MaxValue;
                ymin = double.MaxValue;
                foreach (double[] point in leftOver)
                {
                    xmin = Math.Min(xmin, point[0]);
                    ymin = Math.Min(ymin, point[1]);
                }
            }
            List<double[]> outline = new List<double[]>();
            foreach (double[] point in leftOver)
                outline.Add(new double[] { point[0] - xmin, point[1] - ymin });
            return outline;
        }
    }
}
