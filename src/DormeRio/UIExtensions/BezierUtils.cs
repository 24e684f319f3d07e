/*
 * Evaluates a curve defined by four control points, giving positions, per-axis derivatives and arc
 * length. Arc length is found by integrating the speed (the size of the derivative) with composite
 * Simpson's rule. getTotalLength caches the length of the whole curve on its first call. beze_even
 * uses Newton iteration to turn a fraction of the total length back into a curve parameter. The
 * control points are public fields, and changing them after getTotalLength has run leaves the
 * cached length unchanged.
 */
using UnityEngine;

namespace DormeRio.UIExtensions
{
    /// <summary>
    ///     三阶贝塞尔曲线
    /// </summary>
    public class BezierUtils
    {
        public float P0x;

        public float P0y;

        public float P1x;

        public float P1y;

        public float P2x;

        public float P2y;

        public float P3x;

        public float P3y;
        /// <summary>
        /// A negative value marks the length as not yet computed.
        /// </summary>
        private float totallength = -1f;

        public BezierUtils(float p0x, float p0y, float p1x, float p1y, float p2x, float p2y,
            float p3x, float p3y)
        {
            P0x = p0x;
            P0y = p0y;
            P1x = p1x;
            P1y = p1y;
            P2x = p2x;
            P2y = p2y;
            P3x = p3x;
            P3y = p3y;
        }

        public BezierUtils(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3)
        {
            P0x = p0.x;
            P0y = p0.y;
            P1x = p1.x;
            P1y = p1.y;
            P2x = p2.x;
            P2y = p2.y;
            P3x = p3.x;
            P3y = p3.y;
        }

        public float beze_x(float t)
        {
            float rt = 1 - t;
            // Bernstein form: t=0 yields P0x and t=1 yields P3x.
            return rt * rt * rt * P0x + 3 * rt * rt * t * P1x + 3 * rt * t * t * P2x + t * t * t * P3x;
        }

        public float beze_y(float t)
        {
            float rt = 1 - t;
            return rt * rt * rt * P0y + 3 * rt * rt * t * P1y + 3 * rt * t * t * P2y + t * t * t * P3y;
        }

        public float beze_speed_x(float t)
        {
            float rt = 1 - t;
            // Derivative of beze_x with respect to t; at t=0 it reduces to 3*(P1x-P0x).
            return -3 * P0x * rt * rt + 3 * P1x * rt * rt - 6 * P1x * rt * t + 6 * P2x * rt * t -
                   3 * P2x * t * t + 3 * P3x * t * t;
        }

        public float beze_speed_y(float t)
        {
            float rt = 1 - t;
            return -3 * P0y * rt * rt + 3 * P1y * rt * rt - 6 * P1y * rt * t + 6 * P2y * rt * t -
                   3 * P2y * t * t + 3 * P3y * t * t;
        }

        private float beze_speed(float t)
        {
            float xspeed = beze_speed_x(t);
            float yspeed = beze_speed_y(t);
            // Length of the derivative vector, the integrand for arc length.
            return Mathf.Sqrt(Mathf.Pow(xspeed, 2) + Mathf.Pow(yspeed, 2));
        }

        private float beze_length(float t)
        {
            // About 10000 intervals per unit of t; for example, t=0.5 gives n=5000 and h=0.0001.
            int n = (int) (Mathf.Ceil(10000 * t));

            if (n == 0) return 0;

            // Simpson's rule needs an even number of intervals, so n=3 becomes 4.
            if (n % 2 != 0) n = n + 1;

            float m = n * 0.5f;
            float evensum = 0f, oddsum = 0f;

            float h = t / n;

            // Odd nodes 1..n-1 get weight 4 and even nodes 2..n-2 get weight 2; node 0 and node t
            // are added separately below.
            for (int i = 0; i < m; i++)
            {
                oddsum += beze_speed((2 * i + 1) * h);
                if (i > 0) evensum += beze_speed((2 * i) * h);
            }

            return (beze_speed(0) + beze_speed(t) +
                    4 * oddsum + 2 * evensum) * h / 3;
        }

        private float beze_even(float t)
        {
            // s0 is the target length, fraction t of the total.
            float s0 = t * beze_length(1);
            float t1, t0;

            t0 = t;
            while (true)
            {
                float L = beze_length(t0);
                float l = beze_speed(t0);

                // Newton step: L-s0 is the length error, and its derivative with respect to t is
                // the speed.
                t1 = t0 - (L - s0) / l;

                // Stops once a step moves t by less than 0.0001.
                if (Mathf.Abs(t1 - t0) < 0.0001)
                    break;
                else
                    t0 = t1;
            }

            return t1;
        }

        public float getTotalLength()
        {
            if (totallength < 0)
            {
                totallength = beze_length(1);
            }

            return totallength;
        }

        public Vector2 getPosition(float t)
        {
            // t is passed through as given, with no clamping to 0..1.
            return new Vector2(beze_x(t), beze_y(t));
        }
    }
}
