using System;

namespace InputDataFile
{
    class NomalDis
    {
        //upper tail P(X >= score) of the normal distribution fitted in z
        public double Normal(Parmeter z, double score)
        {
            // Upper tail of a normal with z.mean and z.sd. A score equal to the mean gives Erfc(0)
            // = 1, so 0.5. An sd of 0 divides by zero.
            return 0.5 * Erfc((score - z.mean) / (z.sd * Math.Sqrt(2)));
        }

        //complementary error function, Chebyshev approximation (fractional error below 1.2e-7)
        double Erfc(double x)
        {
            double a = Math.Abs(x);
            double t = 1 / (1 + 0.5 * a);
            double ans = t * Math.Exp(-a * a - 1.26551223 + t * (1.00002368 + t * (0.37409196 + t * (0.09678418 + t * (-0.18628806 + t * (0.27886807 + t * (-1.13520398 + t * (1.48851587 + t * (-0.82215223 + t * 0.17087277)))))))));
            // Uses erfc(-x) = 2 - erfc(x), so the fit is only evaluated for non-negative
            // arguments.
            return x >= 0 ? ans : 2 - ans;
        }
    }
}
