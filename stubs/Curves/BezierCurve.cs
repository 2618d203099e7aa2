// Stand-in for the Curves library's BezierCurve: a Bezier curve of any degree through interleaved x,y control points.
using System;

namespace Curves
{
    public class BezierCurve
    {
        // b: control points as x0,y0,x1,y1,...; cpts: number of points to sample; p: output x,y pairs (2*cpts floats).
        public void Bezier2D(float[] b, int cpts, float[] p)
        {
            int npts = b.Length / 2;
            if (npts == 0 || cpts <= 0) return;
            double step = cpts > 1 ? 1.0 / (cpts - 1) : 0.0;
            double t = 0.0;
            int icount = 0;
            for (int k = 0; k < cpts; k++)
            {
                if (1.0 - t < 5e-6) t = 1.0;
                double x = 0.0, y = 0.0;
                for (int i = 0; i < npts; i++)
                {
                    double basis = Bernstein(npts - 1, i, t);
                    x += basis * b[2 * i];
                    y += basis * b[2 * i + 1];
                }
                p[icount] = (float)x;
                p[icount + 1] = (float)y;
                icount += 2;
                t += step;
            }
        }

        static double Bernstein(int n, int i, double t)
        {
            double ti = (t == 0.0 && i == 0) ? 1.0 : Math.Pow(t, i);
            double tni = (n == i && t == 1.0) ? 1.0 : Math.Pow(1 - t, n - i);
            return Binomial(n, i) * ti * tni;
        }

        static double Binomial(int n, int k)
        {
            double r = 1.0;
            for (int j = 1; j <= k; j++) r = r * (n - k + j) / j;
            return r;
        }
    }
}
