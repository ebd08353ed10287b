/*
 * Fits a normal distribution to the simulated scores by their mean and standard deviation.
 */
using System;
using System.Collections;

namespace InputDataFile
{
    class Parmeter//mean and standard deviation of the simulated scores
    {
        public double mean;
        public double sd;
        public void creatPar(ArrayList values)
        {
            double sum = 0;
            for (int i = 0; i < values.Count; i++)
            {
                sum += (double)values[i];
            }
            mean = sum / values.Count;
            double square = 0;
            for (int i = 0; i < values.Count; i++)
            {
                square += ((double)values[i] - mean) * ((double)values[i] - mean);
            }
            // Divides by Count, not Count - 1: scores 8, 12, 8, 12 give mean 10 and sd 2.
            sd = Math.Sqrt(square / values.Count);
        }
    }
}
