/*
 * Defines MPOINT, a bare x, y, z record, and CGmPoint, which adds geometry in radians on a chosen
 * coordinate plane. XY, XZ or YZ picks the two coordinates an operation uses; for the transforms,
 * any other plane value leaves the coordinates as they are. Methods ending in By return a new
 * point, while Offset, Polar, Rotate, Scale, Mirror and the first Transform overload change this
 * point in place. Polar, PolarBy, Rotate and RotateBy share a static sine and cosine cache across
 * every point, recomputed only when the angle differs from the last one used. The vector helpers
 * treat the coordinates as a direction from the origin.
 */
namespace CaldaRen
{
    using System;

    /*所有的坐标值为浮点数*/
    public class MPOINT
    {
        public MPOINT()
        {
        }
        /*x值*/
        public double x;

        /*y值*/
        public double y;

        /*z值*/
        public double z;
    }

    public class CGmPoint : MPOINT
    {
        //角度使用弧度（如：90°=1.570796327 360°=6.283185307）
        public CGmPoint()
        {
            x = y = z = 0;
        }

        /// <summary>
        /// Cache shared by every CGmPoint. Its initial values match angle 0, so a first call with
        /// Angle 0 skips the recompute and still gets cos 1 and sin 0. Any call with a new angle
        /// replaces the cache for all points.
        /// </summary>
        static private double _Angle	=0;
        static private double _cosAng=1;
        static private double _sinAng	=0;
        /// <summary>
        /// Radian constants that Angle uses to move the Math.Atan result into the correct quadrant
        /// and into [0, 2π).
        /// </summary>
        public const double GM_PI0_5 = 1.5707963267948966;     /*PI/2   1/4PI*/
        public const double GM_PI1 = 3.141592653589793;      /*PI	PI */
        public const double GM_PI1_5 = 4.71238898038469;     /*PI*3/2 3/4PI*/
        public const double GM_PI2 = 6.283185307179586;      /*PI*2   2PI*/



        public CGmPoint(double x0, double y0, double z0)
        {
            x = x0;
            y = y0;
            z = z0;
        }

        /// <summary>
        /// Copies the coordinates, so the new point does not follow later changes to Pnt.
        /// </summary>
        public CGmPoint(CGmPoint Pnt)
        {
            Set(Pnt);
        }

        public CGmPoint(MPOINT Pnt)
        {
            Set(Pnt);
        }
        /**
        * 设置点值
        */
        public void Set(double x0, double y0, double z0)
        {
            x = x0;
            y = y0;
            z = z0;
        }
        public void Set(CGmPoint Pnt)
        {
            x = Pnt.x;
            y = Pnt.y;
            z = Pnt.z;
        }
        public void Set(MPOINT Pnt)
        {
            x = Pnt.x;
            y = Pnt.y;
            z = Pnt.z;
        }
        /**
        * 转换此点为给定角度和平面上的单位矢量
        */
        public void SetVector(double Angle, EnPlane Plane)
        {
            // Only XY writes anything, setting x and y to the cosine and sine and leaving z as it
            // was; XZ, YZ and any other value leave the point unchanged.
            switch (Plane)
            {
                case EnPlane.GM_PLANE_XY:
                    x = Math.Cos(Angle);
                    y = Math.Sin(Angle);
                    break;
                case EnPlane.GM_PLANE_XZ:
                    break;
                case EnPlane.GM_PLANE_YZ:
                    break;
                default:
                    break;
            }
        }
        //----------------------------------------------------------
        public CGmPoint OffsetBy(double dx, double dy, double dz)
        {
            return new CGmPoint(x + dx, y + dy, z + dz);
        }

        /**
        * 返回一个绕给定角度给定距离的极坐标
        */
        public CGmPoint PolarBy(double Angle, double Dist, EnPlane Plane)
        {
            // Angle is measured from the plane's first axis toward its second: x toward y in XY, x
            // toward z in XZ, y toward z in YZ. Example: (1,1,0) with Angle π/2 and Dist 2 in XY
            // gives about (1,3,0); cos π/2 is not exactly 0 in floating point.
            if (_Angle != Angle)
            {
                _Angle = Angle;
                _cosAng = Math.Cos(_Angle);
                _sinAng = Math.Sin(_Angle);
            }

            if (Plane == EnPlane.GM_PLANE_XY)
            {
                return new CGmPoint(x + Dist * _cosAng, y + Dist * _sinAng, z);
            }
            else if (Plane == EnPlane.GM_PLANE_XZ)
            {
                return new CGmPoint(x + Dist * _cosAng, y, z + Dist * _sinAng);
            }
            else if (Plane == EnPlane.GM_PLANE_YZ)
            {
                return new CGmPoint(x, y + Dist * _cosAng, z + Dist * _sinAng);
            }
            else//没有此平面
            {
                return new CGmPoint(x, y, z);
            }
        }
        /**
        * 返回一个绕点绕给定角度的点
        */
        public CGmPoint RotateBy(double Angle, EnPlane Plane)
        {
            //只有在角度发生变化时才重新计算正余弦值
            if (_Angle != Angle)
            {
                _Angle = Angle;
                _cosAng = Math.Cos(_Angle);
                _sinAng = Math.Sin(_Angle);
            }

            if (Plane == EnPlane.GM_PLANE_XY)
            {
                // Counterclockwise rotation about the origin within the plane: (1,0,0) rotated by
                // π/2 in XY gives about (0,1,0).
                double nx = x * _cosAng - y * _sinAng;
                double ny = x * _sinAng + y * _cosAng;
                return new CGmPoint(nx, ny, z);
            }
            else if (Plane == EnPlane.GM_PLANE_XZ)
            {
                double nx = x * _cosAng - z * _sinAng;
                double nz = x * _sinAng + z * _cosAng;
                return new CGmPoint(nx, y, nz);
            }
            else if (Plane == EnPlane.GM_PLANE_YZ)
            {
                double ny = y * _cosAng - z * _sinAng;
                double nz = y * _sinAng + z * _cosAng;
                return new CGmPoint(x, ny, nz);
            }
            else//没有此平面
            {
                return new CGmPoint(x, y, z);
            }
        }
        /**
        * 返回一个绕给定点绕指定角度给定平面上的点
        */
        public CGmPoint RotateBy(CGmPoint pBase, double Angle, EnPlane Plane)
        {
            //只有在角度发生变化时才重新计算正余弦值
            if (_Angle != Angle)
            {
                _Angle = Angle;
                _cosAng = Math.Cos(_Angle);
                _sinAng = Math.Sin(_Angle);
            }

            double nx = 0, ny = 0, nz = 0, dx, dy, dz;

            if (Plane == EnPlane.GM_PLANE_XY)
            {
                // Moves pBase to the origin, rotates, then moves back, so pBase stays fixed.
                dx = x - pBase.x;
                dy = y - pBase.y;
                nx = dx * _cosAng - dy * _sinAng + pBase.x;
                ny = dx * _sinAng + dy * _cosAng + pBase.y;
                return new CGmPoint(nx, ny, z);
            }
            else if (Plane == EnPlane.GM_PLANE_XZ)
            {
                dx = x - pBase.x;
                dz = z - pBase.z;
                nx = dx * _cosAng - dz * _sinAng + pBase.x;
                nz = dx * _sinAng + dz * _cosAng + pBase.z;
                return new CGmPoint(nx, y, nz);
            }
            else if (Plane == EnPlane.GM_PLANE_YZ)
            {
                dy = y - pBase.y;
                dz = z - pBase.z;
                ny = dy * _cosAng - dz * _sinAng + pBase.y;
                nz = dy * _sinAng + dz * _cosAng + pBase.z;
                return new CGmPoint(x, ny, nz);
            }
            else//没有此平面
            {
                return new CGmPoint(x, y, z);
            }
        } /**
        * 返回一个绕原点在X轴，Y轴，Z轴方向缩放后的点
        */
        public CGmPoint ScaleBy(double ScaleX, double ScaleY, double ScaleZ)
        {
            return new CGmPoint(x * ScaleX, y * ScaleY, z * ScaleZ);
        }

        public CGmPoint ScaleBy(CGmPoint pBase, double ScaleX, double ScaleY, double ScaleZ)
        {
            // Each axis scales its distance from pBase, so pBase stays fixed, and a factor of 1
            // leaves that axis alone.
            return new CGmPoint(pBase.x +
                                (x - pBase.x) * ScaleX,
                                pBase.y + (y - pBase.y) * ScaleY,
                                pBase.z + (z - pBase.z) * ScaleZ);
        }
        public CGmPoint ScaleBy(CGmPoint pBase, double ScaleXYZ)
        {
            return ScaleBy(pBase, ScaleXYZ, ScaleXYZ, ScaleXYZ);
        }
        /**
        * 返回一个镜射后的点，指定镜射直线为XOY平面的点
        */
        public CGmPoint MirrorBy(double a1, double b1, EnPlane Plane)/*直线方程Y=a1*X+b1*/
        {
            // Reflects across y = a1*x + b1. The perpendicular through this point has slope a =
            // -1/a1 and intercept b; (Ax, Ay) is where the two lines meet, and the result is that
            // foot doubled minus the point. a1 must be nonzero because it is divided by twice;
            // CGmLine.GetParamAB produces such values. Example: a1 1, b1 0 and point (2,0) give a
            // -1, b 2, Ay 1, Ax 1, result (0,2).
            double a = (-1.0) / a1;/*镜象直线斜率*/
            double b, Ax, Ay;
            if (Plane == EnPlane.GM_PLANE_XY)
            {
                b = y - x * a;
                // Solving a1*x + b1 = a*x + b for the crossing and substituting gives this y
                // directly, without needing x first.
                Ay = (a1 * b - a * b1) / (a1 - a);
                Ax = (Ay - b1) / a1;
                return new CGmPoint(Ax + Ax - x, Ay + Ay - y, z);
            }
            else if (Plane == EnPlane.GM_PLANE_XZ)
            {
                double Az;
                // In XZ, z takes y's role; in YZ, y takes x's role and z takes y's.
                b = z - x * a;
                Az = (a1 * b - a * b1) / (a1 - a);
                Ax = (Az - b1) / a1;
                return new CGmPoint(Ax + Ax - x, y, Az + Az - z);
            }
            else if (Plane == EnPlane.GM_PLANE_YZ)
            {
                double Az;
                b = z - y * a;
                Az = (a1 * b - a * b1) / (a1 - a);
                Ay = (Az - b1) / a1;
                return new CGmPoint(x, Ay + Ay - y, Az + Az - z);
            }
            else
            {
                return new CGmPoint(x, y, z);
            }
        }

        /**
        * 按给定增量偏移此点
        */
        public void Offset(double dx, double dy, double dz)
        {
            x += dx;
            y += dy;
            z += dz;
        }
        /**
        * 返回一个绕给定角度给定距离的极坐标
        */
        public void Polar(double Angle, double Dist, EnPlane Plane)
        {
            // Same plane rules as PolarBy, but this point itself moves.
            if (_Angle != Angle)
            {
                _Angle = Angle;
                _cosAng = Math.Cos(_Angle);
                _sinAng = Math.Sin(_Angle);
            }

            if (Plane == EnPlane.GM_PLANE_XY)
            {
                x += Dist * _cosAng;
                y += Dist * _sinAng;
                return;
            }
            else if (Plane == EnPlane.GM_PLANE_XZ)
            {
                x += Dist * _cosAng;
                z += Dist * _sinAng;
                return;
            }
            else if (Plane == EnPlane.GM_PLANE_YZ)
            {
                y += Dist * _cosAng;
                z += Dist * _sinAng;
                return;
            }
            else//没有此平面
            {
                //没有此平面，不用改动
                return;
            }
        }

        /**
        * 返回一个绕点绕给定角度的点(XOY平面)
        */
        public void Rotate(double Angle)
        {
            Rotate(Angle, EnPlane.GM_PLANE_XY);
        }

        public void Rotate(double Angle, EnPlane Plane)
        {
            //只有在角度发生变化时才重新计算正余弦值
            if (_Angle != Angle)
            {
                _Angle = Angle;
                _cosAng = Math.Cos(_Angle);
                _sinAng = Math.Sin(_Angle);
            }
            double ox;
            double oy;
            if (Plane == EnPlane.GM_PLANE_XY)
            {
                // The old values are saved because both new coordinates need both of them;
                // overwriting x first would corrupt the formula for y.
                ox = x;
                oy = y;
                x = ox * _cosAng - oy * _sinAng;
                y = ox * _sinAng + oy * _cosAng;
                return;
            }
            else if (Plane == EnPlane.GM_PLANE_XZ)
            {
                ox = x;
                oy = z;
                x = ox * _cosAng - oy * _sinAng;
                z = ox * _sinAng + oy * _cosAng;
                return;
            }
            else if (Plane == EnPlane.GM_PLANE_YZ)
            {
                ox = y;
                oy = z;
                y = ox * _cosAng - oy * _sinAng;
                z = ox * _sinAng + oy * _cosAng;
                return;
            }
            else//没有此平面
            {
                //没有此平面，不用改动
                return;
            }
        }
        /**
        * 返回一个绕给定点绕指定角度给定平面上的点
        */
        public void Rotate(CGmPoint pBase, double Angle, EnPlane Plane)
        {
            //只有在角度发生变化时才重新计算正余弦值
            if (_Angle != Angle)
            {
                _Angle = Angle;
                _cosAng = Math.Cos(_Angle);
                _sinAng = Math.Sin(_Angle);
            }

            double dx, dy;
            if (Plane == EnPlane.GM_PLANE_XY)
            {
                // dx and dy hold the offsets from pBase along the plane's two axes, whichever
                // coordinates those are.
                dx = x - pBase.x;
                dy = y - pBase.y;
                x = dx * _cosAng - dy * _sinAng + pBase.x;
                y = dx * _sinAng + dy * _cosAng + pBase.y;
                return;
            }
            else if (Plane == EnPlane.GM_PLANE_XZ)
            {
                dx = x - pBase.x;
                dy = z - pBase.z;
                x = dx * _cosAng - dy * _sinAng + pBase.x;
                z = dx * _sinAng + dy * _cosAng + pBase.z;
                return;
            }
            else if (Plane == EnPlane.GM_PLANE_YZ)
            {
                dx = y - pBase.y;
                dy = z - pBase.z;
                y = dx * _cosAng - dy * _sinAng + pBase.y;
                z = dx * _sinAng + dy * _cosAng + pBase.z;
                return;
            }
            else//没有此平面
            {
                //没有此平面，不用改动
                return;
            }
        }
        /**
        * 返回一个绕点(0,0,0)在X轴，Y轴，Z轴方向缩放后的点*/
        public void Scale(CGmPoint pBase, double ScaleX, double ScaleY, double ScaleZ)
        {
            // Scales each coordinate's distance from pBase; the overload without pBase scales
            // about the origin.
            x = pBase.x + (x - pBase.x) * ScaleX;
            y = pBase.y + (y - pBase.y) * ScaleY;
            z = pBase.z + (z - pBase.z) * ScaleZ;
        }
        public void Scale(double ScaleX, double ScaleY, double ScaleZ)
        {
            x = x * ScaleX;
            y = y * ScaleY;
            z = z * ScaleZ;
        }
        public void Scale(CGmPoint pBase,
                          double ScaleXYZ)
        {
            Scale(pBase, ScaleXYZ, ScaleXYZ, ScaleXYZ);
        }
        /**
        * 求本点对指定直线的镜射点
        */
        public void Mirror(double a1, double b1, EnPlane Plane)/*直线方程Y=a1*X+b1*/
        {
            // Same reflection as MirrorBy, written into this point; a1 must be nonzero.
            double a = (-1) / a1;/*镜象直线斜率*/
            double b, Ax, Ay;
            if (Plane == EnPlane.GM_PLANE_XY)
            {
                b = y - x * a;
                Ay = (a1 * b - a * b1) / (a1 - a);
                Ax = (Ay - b1) / a1;

                x = Ax + Ax - x;
                y = Ay + Ay - y;
                return;
            }
            else if (Plane == EnPlane.GM_PLANE_XZ)
            {
                double Az;
                b = z - x * a;
                Az = (a1 * b - a * b1) / (a1 - a);
                Ax = (Az - b1) / a1;

                x = Ax + Ax - x;
                z = Az + Az - z;
                return;
            }
            else if (Plane == EnPlane.GM_PLANE_YZ)
            {
                double Az;
                b = z - y * a;
                Az = (a1 * b - a * b1) / (a1 - a);
                Ay = (Az - b1) / a1;

                y = Ay + Ay - y;
                z = Az + Az - z;
                return;
            }
            else//没有此平面
            {
                return;
            }
        }
        /**
        * 判断两点相等或相近
        */
        public bool Equal(CGmPoint p2, double Delta, EnPlane Plane)
        {
            // Inclusive box test with half-width Delta on all three axes. Plane is not consulted,
            // so z always counts. A negative Delta gives false for any point.
            if (x - Delta <= p2.x && p2.x <= x + Delta
                    && y - Delta <= p2.y && p2.y <= y + Delta
                    && z - Delta <= p2.z && p2.z <= z + Delta)
                return true;
            else
                return false;
        }
        /*重载运算符*/
        public override bool Equals(Object obj)
        {
            // Null or non-CGmPoint arguments give false. ReferenceEquals is used because the
            // overloaded == reads fields and would throw on null; otherwise exact coordinate
            // equality decides.
            CGmPoint p = obj as CGmPoint;
            if (ReferenceEquals(p, null))
            {
                return false;
            }
            return this == p;

        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// 判断两点相等
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static bool operator ==(CGmPoint p1, CGmPoint p2)
        {
            // Exact floating-point comparison of all three coordinates; use Equal for a tolerance.
            // A null operand throws NullReferenceException, so test for null with ReferenceEquals
            // or `is null`.
            return p1.x == p2.x && p1.y == p2.y && p1.z == p2.z;
        }
        /// <summary>
        /// 判断两点不等
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static bool operator !=(CGmPoint p1, CGmPoint p2)
        {
            return !(p1.x == p2.x && p1.y == p2.y && p1.z == p2.z);
        }
        /// <summary>
        /// 两点矢量做加法
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static CGmPoint operator +(CGmPoint p1, CGmPoint p2)
        {
            // Componentwise sum returned as a new point; both operands stay unchanged.
            return new CGmPoint(p1.x + p2.x, p1.y + p2.y, p1.z + p2.z);
        }
        /// <summary>
        /// 两点矢量做减法
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static CGmPoint operator -(CGmPoint p1, CGmPoint p2)
        {
            return new CGmPoint(p1.x - p2.x, p1.y - p2.y, p1.z - p2.z);
        }
        /**
        * 求给定点到本点的距离
        */
        public double Distance(CGmPoint p, EnPlane Plane)
        {
            // Planar distance using the plane's two coordinates; any other plane value gives 0.
            double Dx = 0, Dy = 0;

            if (Plane == EnPlane.GM_PLANE_XY)
            {
                Dx = x - p.x;
                Dy = y - p.y;
            }
            else if (Plane == EnPlane.GM_PLANE_XZ)
            {
                Dx = x - p.x;
                Dy = z - p.z;
            }
            else if (Plane == EnPlane.GM_PLANE_YZ)
            {
                Dx = y - p.y;
                Dy = z - p.z;
            }

            return Math.Sqrt(Dx * Dx + Dy * Dy);
        }

        /**
        * 求给定点到本点与脚点构成的矢量与X轴构成的角度
        */
        public double Angle(CGmPoint p, EnPlane Plane)
        {
            // Direction from this point to p, in radians within [0, 2π). A Dx of 0 maps to π/2 or
            // 3π/2, with π/2 also returned when the points coincide or the plane is unlisted.
            double Ag = 0, Dx = 0, Dy = 0;

            if (Plane == EnPlane.GM_PLANE_XY)
            {
                Dx = p.x - x;
                Dy = p.y - y;
            }
            else if (Plane == EnPlane.GM_PLANE_XZ)
            {
                Dx = p.x - x;
                Dy = p.z - z;
            }
            else if (Plane == EnPlane.GM_PLANE_YZ)
            {
                Dx = p.y - y;
                Dy = p.z - z;
            }

            if (Dx == 0)//确定角度
            {
                if (Dy >= 0)
                    Ag = GM_PI0_5;
                else
                    Ag = -GM_PI0_5;
            }
            else
            {
                // Math.Atan covers only (-π/2, π/2), so a negative Dx adds or subtracts π.
                // Example: this (0,0) and p (-1,-1) give atan(1) = π/4; subtracting π gives -3π/4,
                // and adding 2π gives 5π/4.
                Ag = Math.Atan(Dy / Dx);
                if (Dx < 0)
                    if (Dy >= 0)
                        Ag += GM_PI1;
                    else
                        Ag -= GM_PI1;
            }

            if (Ag < 0)//返回角度规格化
                Ag += GM_PI2;

            return Ag;
        }
        /**
        * 求给定点绕本点由Pnt1向Pnt2方向旋转最小角度
        */
        public double LeftAngle(CGmPoint p1, CGmPoint p2, EnPlane Plane)
        {
            // Both angles are seen from p1 and lie in [0, 2π), so the difference, wrapped once,
            // lands in [0, 2π). Example: p1 at the origin, p2 (1,0) and this (0,1) give π/2 − 0 =
            // π/2, while RightAngle gives 3π/2.
            double LeftAngle = p1.Angle(this, Plane) - p1.Angle(p2, Plane);
            if (LeftAngle < 0)
                LeftAngle = LeftAngle + GM_PI2;

            return LeftAngle;
        }
        public double RightAngle(CGmPoint p1, CGmPoint p2, EnPlane Plane)
        {
            // The reverse of LeftAngle: for distinct directions the two results sum to 2π, and
            // equal directions both give 0.
            double p2Angle = p1.Angle(p2, Plane);
            double pAngle = p1.Angle(this, Plane);
            double RightAngle = p2Angle - pAngle;

            if (RightAngle < 0)
                RightAngle = RightAngle + GM_PI2;

            return RightAngle;
        }
        /**
        * 中点
        */

        public CGmPoint Centre(CGmPoint p)
        {
            return new CGmPoint((x + p.x) / 2, (y + p.y) / 2, (z + p.z) / 2);
        }
        /**
        * 返回矢量长度
        */
        public double VectorLength()
        {
            // The zero branch returns the same 0 that Math.Sqrt would give.
            if (x == 0 && y == 0 && z == 0) /*if vector has zero length, return zero*/
                return 0.0;
            else
                return Math.Sqrt(x * x + y * y + z * z);
        }
        /**
        * 矢量比例放大
        */
        public void VectorScale(double Scale)
        {
            x *= Scale;
            y *= Scale;
            z *= Scale;
        }
        /**
        * 单位化矢量
        */
        public void VectorNormalize()
        {
            double VectorLen = VectorLength();
            // A zero vector is left as is rather than divided by zero.
            if (VectorLen > 0.0) /*if not zero length, normalize*/
                VectorScale(1.0 / VectorLen);
        }
        /**
        * 返回两矢量的叉积
        */
        public CGmPoint VectorCross(CGmPoint B)
        {
            // Computes this × B; for example, (1,0,0) × (0,1,0) = (0,0,1).
            return new CGmPoint() { x = y * B.z - B.y * z, y = z * B.x - B.z * x, z = x * B.y - B.x * y };
        }
        /**  
        * Given a normal Z(this point), return the X and Y axes 
        * of an arbitrary UCS with this normal
        */
        public void GetArbitraryAxes(ref CGmPoint XAxis, ref CGmPoint YAxis)
        {
            // If the normal is within 1/64 of the Z axis in x and y, crossing it with Z would give
            // a near-zero vector, so the Y axis is crossed instead. Example: normal (0,0,1) gives
            // X (1,0,0) and Y (0,1,0).
            double EPSILON1 = 0.015625;  /* A little fuzz to handle tolerance */
            CGmPoint AxisY = new CGmPoint(0, 1, 0);
            CGmPoint AxisZ = new CGmPoint(0, 0, 1);

            if (Math.Abs(x) < EPSILON1 && Math.Abs(y) < EPSILON1)
            {
                // XAxis and YAxis receive new objects, so the caller's originals are replaced, not
                // modified. A zero normal yields zero axes because normalizing skips them.
                XAxis = AxisY.VectorCross(this);
            }
            else
            {
                XAxis = AxisZ.VectorCross(this);
            }

            XAxis.VectorNormalize();

            // Y = N × X completes the frame; N itself is not normalized, so Y is normalized
            // separately.
            YAxis = this.VectorCross(XAxis);
            YAxis.VectorNormalize();
        }
        /**
        * 用给定的三个坐标轴矢量变换此点
        */
        public void Transform(CGmPoint Xaxis, CGmPoint Yaxis, CGmPoint Zaxis)
        {
            // Treats the axes as columns: the result is x*Xaxis + y*Yaxis + z*Zaxis, mapping local
            // coordinates into the frame the axes are expressed in. The originals are saved
            // because each output needs all three.
            double ox = x, oy = y, oz = z;
            x = ox * Xaxis.x + oy * Yaxis.x + oz * Zaxis.x;
            y = ox * Xaxis.y + oy * Yaxis.y + oz * Zaxis.y;
            z = ox * Xaxis.z + oy * Yaxis.z + oz * Zaxis.z;
        }
        public void Transform(CGmPoint Xaxis, CGmPoint Yaxis, CGmPoint Zaxis, ref CGmPoint pOutPt)
        {
            // Same mapping written into pOutPt, which must already exist; this point is left
            // unchanged.
            pOutPt.x = x * Xaxis.x + y * Yaxis.x + z * Zaxis.x;
            pOutPt.y = x * Xaxis.y + y * Yaxis.y + z * Zaxis.y;
            pOutPt.z = x * Xaxis.z + y * Yaxis.z + z * Zaxis.z;
        }
    }
}
