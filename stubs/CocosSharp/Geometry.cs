// Stands in for CocosSharp: points, sizes, rectangles, colours, blend modes and math helpers.
using System;

namespace CocosSharp
{
    public struct CCPoint : IEquatable<CCPoint>
    {
        public float X;
        public float Y;

        public CCPoint(float x, float y) { X = x; Y = y; }

        public static readonly CCPoint Zero = new CCPoint(0, 0);
        public static readonly CCPoint AnchorLowerLeft = new CCPoint(0, 0);
        public static readonly CCPoint AnchorLowerRight = new CCPoint(1, 0);
        public static readonly CCPoint AnchorMiddle = new CCPoint(0.5f, 0.5f);
        public static readonly CCPoint AnchorMiddleBottom = new CCPoint(0.5f, 0);
        public static readonly CCPoint AnchorMiddleTop = new CCPoint(0.5f, 1);
        public static readonly CCPoint AnchorMiddleRight = new CCPoint(1, 0.5f);
        public static readonly CCPoint AnchorUpperLeft = new CCPoint(0, 1);
        public static readonly CCPoint AnchorUpperRight = new CCPoint(1, 1);

        public CCPoint InvertX => new CCPoint(-X, Y);

        public CCPoint Offset(float dx, float dy) => new CCPoint(X + dx, Y + dy);

        public static float Distance(CCPoint a, CCPoint b) => (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));

        public static CCPoint operator +(CCPoint a, CCPoint b) => new CCPoint(a.X + b.X, a.Y + b.Y);
        public static CCPoint operator -(CCPoint a, CCPoint b) => new CCPoint(a.X - b.X, a.Y - b.Y);
        public static CCPoint operator *(CCPoint a, float f) => new CCPoint(a.X * f, a.Y * f);
        public static bool operator ==(CCPoint a, CCPoint b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(CCPoint a, CCPoint b) => !(a == b);

        public bool Equals(CCPoint other) => this == other;
        public override bool Equals(object obj) => obj is CCPoint p && this == p;
        public override int GetHashCode() => HashCode.Combine(X, Y);
        public override string ToString() => $"({X:0.#},{Y:0.#})";
    }

    public struct CCSize
    {
        public float Width;
        public float Height;

        public CCSize(float width, float height) { Width = width; Height = height; }

        public static readonly CCSize Zero = new CCSize(0, 0);

        public static CCSize operator *(CCSize s, float f) => new CCSize(s.Width * f, s.Height * f);
        public static explicit operator CCSize(CCSizeI s) => new CCSize(s.Width, s.Height);
        public override string ToString() => $"{Width:0.#}x{Height:0.#}";
    }

    public struct CCSizeI
    {
        public int Width;
        public int Height;

        public CCSizeI(int width, int height) { Width = width; Height = height; }
    }

    public struct CCRect
    {
        public CCPoint Origin;
        public CCSize Size;

        public CCRect(float x, float y, float width, float height)
        {
            Origin = new CCPoint(x, y);
            Size = new CCSize(width, height);
        }

        public static readonly CCRect Zero = new CCRect(0, 0, 0, 0);

        public float MinX => Math.Min(Origin.X, Origin.X + Size.Width);
        public float MaxX => Math.Max(Origin.X, Origin.X + Size.Width);
        public float MinY => Math.Min(Origin.Y, Origin.Y + Size.Height);
        public float MaxY => Math.Max(Origin.Y, Origin.Y + Size.Height);
        public float MidX => Origin.X + Size.Width / 2;
        public float MidY => Origin.Y + Size.Height / 2;

        public bool ContainsPoint(CCPoint p) => p.X >= MinX && p.X <= MaxX && p.Y >= MinY && p.Y <= MaxY;

        public override string ToString() => $"({Origin.X:0.#},{Origin.Y:0.#} {Size.Width:0.#}x{Size.Height:0.#})";
    }

    public struct CCColor3B
    {
        public byte R, G, B;

        public CCColor3B(byte r, byte g, byte b) { R = r; G = g; B = b; }

        public static readonly CCColor3B White = new CCColor3B(255, 255, 255);
        public static readonly CCColor3B Black = new CCColor3B(0, 0, 0);
        public static readonly CCColor3B Blue = new CCColor3B(0, 0, 255);

        public override string ToString() => $"#{R:X2}{G:X2}{B:X2}";
    }

    public struct CCColor4B
    {
        public byte R, G, B, A;

        public CCColor4B(byte r, byte g, byte b, byte a = 255) { R = r; G = g; B = b; A = a; }

        public static readonly CCColor4B White = new CCColor4B(255, 255, 255, 255);

        public override string ToString() => $"#{R:X2}{G:X2}{B:X2}{A:X2}";
    }

    public struct CCBlendFunc
    {
        public int Source, Destination;

        public CCBlendFunc(int source, int destination) { Source = source; Destination = destination; }

        // GL_SRC_ALPHA, GL_ONE_MINUS_SRC_ALPHA.
        public static readonly CCBlendFunc NonPremultiplied = new CCBlendFunc(0x0302, 0x0303);
    }

    public static class CCMathHelper
    {
        public static float ToDegrees(float radians) => radians * 180f / (float)Math.PI;
    }

    public static class CCRandom
    {
        static readonly Random random = new Random();

        public static double NextDouble() { lock (random) return random.NextDouble(); }
    }

    // Affine transform a b c d tx ty: x' = a x + c y + tx, y' = b x + d y + ty.
    internal struct CCAffine
    {
        public float A, B, C, D, Tx, Ty;

        public CCPoint Apply(CCPoint p) => new CCPoint(A * p.X + C * p.Y + Tx, B * p.X + D * p.Y + Ty);

        public CCRect Apply(CCRect r)
        {
            var p1 = Apply(new CCPoint(r.MinX, r.MinY));
            var p2 = Apply(new CCPoint(r.MaxX, r.MinY));
            var p3 = Apply(new CCPoint(r.MinX, r.MaxY));
            var p4 = Apply(new CCPoint(r.MaxX, r.MaxY));
            float minX = Math.Min(Math.Min(p1.X, p2.X), Math.Min(p3.X, p4.X));
            float maxX = Math.Max(Math.Max(p1.X, p2.X), Math.Max(p3.X, p4.X));
            float minY = Math.Min(Math.Min(p1.Y, p2.Y), Math.Min(p3.Y, p4.Y));
            float maxY = Math.Max(Math.Max(p1.Y, p2.Y), Math.Max(p3.Y, p4.Y));
            return new CCRect(minX, minY, maxX - minX, maxY - minY);
        }

        // First this, then outer.
        public CCAffine Then(CCAffine o) => new CCAffine
        {
            A = o.A * A + o.C * B,
            B = o.B * A + o.D * B,
            C = o.A * C + o.C * D,
            D = o.B * C + o.D * D,
            Tx = o.A * Tx + o.C * Ty + o.Tx,
            Ty = o.B * Tx + o.D * Ty + o.Ty
        };
    }
}
