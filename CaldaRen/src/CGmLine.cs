/*
 * Models a 2D line segment between two CGmPoint objects. It classifies points against the segment,
 * intersects it with another segment, and derives length, direction, midpoint, slope-intercept
 * form and signed point distance. Only x and y feed the classification and intersection math.
 * ClassifyPoint and ClassifyLine work in static scratch fields shared by every instance, and
 * GetIntersection combines two ClassifyLine calls so that both segments are tested.
 */
using CaldaRen;
using System;

namespace CaldaRen
{

    public class CGmLine
    {
        /// <summary>
        /// Keeps the caller's point objects rather than copies, so later calls to Inflate or
        /// Set(x0, …) also change the caller's points.
        /// </summary>
        public CGmLine(ref CGmPoint p0, ref CGmPoint p1)
        {
            pt0 = p0;
            pt1 = p1;
        }
        /// <summary>
        /// Scratch values for ClassifyPoint: A is the vector pt0→pt1, B is pt0→Pnt, and _sa is
        /// their 2D cross product; every instance shares them.
        /// </summary>
        static double _Ax, _Ay;

        static double _Bx, _By;

        static double _sa;

        /// <summary>
        /// Scratch values for ClassifyLine: N is a normal of the other segment, and _denom and _num
        /// give the crossing parameter.
        /// </summary>
        static double _Nx, _Ny, _denom, _num;

        static EnPntPos _aclass;

        public CGmLine()
        { }
        public CGmPoint pt0 = new CGmPoint();
        public CGmPoint pt1 = new CGmPoint();

        /*
        直线
        */
        public void Set(double x0, double y0, double z0, double x1, double y1, double z1)
        {
            // Writes into the existing point objects, which may be shared with a caller after the
            // ref constructor or Set(ref, ref).
            pt0.Set(x0, y0, z0);
            pt1.Set(x1, y1, z1);
        }

        public void Set(ref CGmPoint p0, ref CGmPoint p1)
        {
            pt0 = p0;
            pt1 = p1;
        }
        /**
        * 直线长度
        */
        public double Length(EnPlane Plane)
        {
            return pt0.Distance(pt1, Plane);
        }
        /**
        * 直线方向
        */
        public double Angle(EnPlane Plane)
        {
            // Radians in [0, 2π) measured from pt0 toward pt1.
            return pt0.Angle(pt1, Plane);
        }
        /*返回一个点（坐标1）相对指定线段的位置*/
        public EnPntPos ClassifyPoint(ref CGmPoint Pnt)
        {
            //classifies a point p as 
            //   LEFT if the point is to the left of the signed line p0p1
            //   RIGHT if the point is to the right of the signed line p0p1
            //   BEYOND if p is not between p0 and p1, but beyond p1
            //   BEHIND if it's not between p0 and p1, but behind p0
            //   BETWEEN if it's between p0 and p1, including endpoints

            _Ax = pt1.x - pt0.x;
            _Ay = pt1.y - pt0.y;
            _Bx = Pnt.x - pt0.x;
            _By = Pnt.y - pt0.y;

            // A positive cross product puts Pnt counterclockwise of pt0→pt1 (LEFT when y points
            // up). Example: pt0 (0,0), pt1 (2,0), Pnt (3,0) gives 0, no component of opposite
            // sign, and |A| = 2 < |B| = 3, so the result is BEYOND.
            _sa = _Ax * _By - _Bx * _Ay;

            if (_sa > 0.0)
                return EnPntPos.GM_LEFT;
            if (_sa < 0.0)
                return EnPntPos.GM_RIGHT;
            if ((_Ax * _Bx < 0.0) || (_Ay * _By < 0.0))
                return EnPntPos.GM_BEHIND;
            // If pt0 equals pt1, A is zero, so every point other than pt0 ends here as BEYOND.
            if (Math.Sqrt(_Ax * _Ax + _Ay * _Ay) < Math.Sqrt(_Bx * _Bx + _By * _By))
                return EnPntPos.GM_BEYOND;
            // Endpoint tests use exact equality; a collinear point that matches neither endpoint
            // falls through to BETWEEN.
            if ((Pnt.x == pt0.x) && (Pnt.y == pt0.y))
                return EnPntPos.GM_ORIGIN;
            if ((Pnt.x == pt1.x) && (Pnt.y == pt1.y))
                return EnPntPos.GM_DESTINATION;

            return EnPntPos.GM_BETWEEN;
        }

        /*返回给定线段(坐标3)与指定线段(坐标1)交点位置*/
        public EnIntersec ClassifyLine(CGmLine CD, ref double T)
        {
            // N is perpendicular to CD, so _denom is zero when this segment runs parallel to CD;
            // pt0's side of CD then decides between PARALLEL and COLLINEAR.
            _Nx = CD.pt1.y - CD.pt0.y;
            _Ny = CD.pt0.x - CD.pt1.x;
            _denom = _Nx * (pt1.x - pt0.x) + _Ny * (pt1.y - pt0.y);
            if (_denom == 0.0)
            {
                _aclass = CD.ClassifyPoint(ref pt0);//已知点是否在给定线段的左边
                if (_aclass == EnPntPos.GM_LEFT || _aclass == EnPntPos.GM_RIGHT)
                    return EnIntersec.GM_PARALLEL;
                else
                    return EnIntersec.GM_COLLINEAR;
            }
            _num = _Nx * (pt0.x - CD.pt0.x) + _Ny * (pt0.y - CD.pt0.y);
            // T is the parameter along this segment (0 at pt0, 1 at pt1) where it meets CD's
            // infinite line; T is written only for the SKEW result.
            T = (-1 * _num) / _denom;
            return EnIntersec.GM_SKEW;
        }

        //通过两条直线交点'PInt
        public EnIntersec GetIntersection(ref CGmLine CD, ref CGmPoint Pint)
        {
            double t = 0;
            // This call yields t along CD, so Pint is placed on CD; the later call gives t along
            // this segment. CROSS needs both values within [0, 1] with a 1e-8 margin. Example:
            // this (0,0)-(2,0) and CD (1,-1)-(1,1) give t = 0.5 on CD, so Pint is (1,0); t is then
            // 0.5 on this segment, giving GM_SKEW_CROSS.
            EnIntersec aType = CD.ClassifyLine(this, ref t);
            if (aType == EnIntersec.GM_COLLINEAR || aType == EnIntersec.GM_PARALLEL)
            {
                // Parallel or collinear segments report Pint as (0,0) in x and y; z is left
                // untouched.
                Pint.x = Pint.y = 0;
                return aType;
            }
            Pint.x = CD.pt0.x + t * (CD.pt1.x - CD.pt0.x);
            Pint.y = CD.pt0.y + t * (CD.pt1.y - CD.pt0.y);
            if (t < -1e-8 || t > 1.00000001)
                return EnIntersec.GM_SKEW_NO_CROSS;
            ClassifyLine(CD, ref t);
            if (t >= -1e-8 && t <= 1.00000001)
                return EnIntersec.GM_SKEW_CROSS;
            else
                return EnIntersec.GM_SKEW_NO_CROSS;
        }

        /*  
        * 延长线段,正数向下一方向延长，负数向上一方向延长
        */

        public void Inflate(double len)
        {
            // Each end moves len along the pt0→pt1 direction, with pt0 moving backwards, so the
            // length grows by 2*len. For example, (0,0)-(2,0) with len 1 becomes (-1,0)-(3,0).
            // Works in XY only.
            double Angle = pt0.Angle(pt1, EnPlane.GM_PLANE_XY);
            pt0.Polar(Angle, -len, EnPlane.GM_PLANE_XY);
            pt1.Polar(Angle, len, EnPlane.GM_PLANE_XY);
        }

        /*
        计算线段的中点 
        */
        public CGmPoint Centre()
        {
            return pt0.Centre(pt1);
        }
        /*
        *  计算直线参数a1,b1
        */
        public void GetParamAB(EnPlane Plane, ref double pA1, ref double pB1)
        {
            /*直线方程Y=A1*X+B1*/
            double delta = 0.00000000001;
            // Line form y = A1*x + B1. Segments that are nearly vertical (x within 1e-11) get
            // slope 1e11, and nearly horizontal ones get 1e-11, keeping A1 finite and nonzero,
            // since Mirror and MirrorBy divide by it. Example: (0,1)-(2,5) gives A1 = 2, B1 = 1.
            if (pt1.x - delta < pt0.x && pt0.x < pt1.x + delta)
            {
                pA1 = 1 / delta;
            }
            else if (pt1.y - delta < pt0.y && pt0.y < pt1.y + delta)
            {
                pA1 = delta;
            }
            else
            {
                pA1 = (pt1.y - pt0.y) / (pt1.x - pt0.x);
            }
            pB1 = pt0.y - pt0.x * pA1;
        }
        /**
        * 求点到直线的距离
        */
        public double DistToPoint(ref CGmPoint Pnt)
        {
            double Length = Math.Sqrt(Math.Pow((pt0.x - pt1.x), 2) +
                                        Math.Pow((pt0.y - pt1.y), 2));
            // A zero-length segment falls back to the unsigned distance from pt0.
            if (Length == 0)
                return pt0.Distance(Pnt, EnPlane.GM_PLANE_XY);

            // Area is the 2D cross product, so the result is signed: with pt0 (0,0), pt1 (1,0) and
            // Pnt (0,1) it is -1, negative on the side that ClassifyPoint calls LEFT.
            double Area = (pt0.y - Pnt.y) * (pt1.x - pt0.x) -
                          (pt0.x - Pnt.x) * (pt1.y - pt0.y);
            double DistLine = Area / Length;

            return DistLine;
        }
    }
}
