// Stand-in for Unity's Matrix4x4 (UnityEngine): a column-major 4x4 float matrix (index = row + 4 * column).
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct Matrix4x4
	{
		// Declared column by column, so the sequential layout matches the column-major index.
		public float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;

		public float this[int index] {
			get { Check(index); return Unsafe.Add(ref m00, index); }
			set { Check(index); Unsafe.Add(ref m00, index) = value; }
		}
		public float this[int row, int column] {
			get { return this[row + column * 4]; }
			set { this[row + column * 4] = value; }
		}
		static void Check(int index) { if(index < 0 || index > 15) throw new IndexOutOfRangeException("Invalid matrix index!"); }

		public Vector4 GetRow(int i) { return new Vector4(this[i, 0], this[i, 1], this[i, 2], this[i, 3]); }
		public void SetRow(int i, Vector4 v) { for(int c = 0; c < 4; c++) this[i, c] = v[c]; }

		public Matrix4x4 transpose {
			get { Matrix4x4 t = new Matrix4x4(); for(int r = 0; r < 4; r++) for(int c = 0; c < 4; c++) t[r, c] = this[c, r]; return t; }
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 m = new Matrix4x4();
			for(int r = 0; r < 4; r++)
				for(int c = 0; c < 4; c++)
					m[r, c] = a[r, 0] * b[0, c] + a[r, 1] * b[1, c] + a[r, 2] * b[2, c] + a[r, 3] * b[3, c];
			return m;
		}

		public static Vector4 operator *(Matrix4x4 a, Vector4 v)
		{
			return new Vector4(Vector4.Dot(a.GetRow(0), v), Vector4.Dot(a.GetRow(1), v), Vector4.Dot(a.GetRow(2), v), Vector4.Dot(a.GetRow(3), v));
		}

		public override string ToString()
		{
			string s = "";
			for(int r = 0; r < 4; r++)
				s += string.Format(CultureInfo.InvariantCulture, "{0:F5}\t{1:F5}\t{2:F5}\t{3:F5}\n", this[r, 0], this[r, 1], this[r, 2], this[r, 3]);
			return s;
		}
	}
}
