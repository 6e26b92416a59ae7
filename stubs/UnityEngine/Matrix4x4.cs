// Stand-in for Unity's Matrix4x4 (UnityEngine): a column-major 4x4 float matrix (index = row + 4 * column).
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct Matrix4x4
	{
		[InlineArray(16)]
		struct Cells { float first; }

		// The spline script fills a matrix by single index, rows 0 to 3 of column 0 as indices 0 to 3, and so on.
		Cells cells;

		public float this[int index] {
			get { return cells[index]; }
			set { cells[index] = value; }
		}
		public float this[int row, int column] {
			get { return cells[row + column * 4]; }
			set { cells[row + column * 4] = value; }
		}

		public void SetRow(int row, Vector4 v) { this[row, 0] = v.x; this[row, 1] = v.y; this[row, 2] = v.z; this[row, 3] = v.w; }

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
			return new Vector4(a.Times(0, v), a.Times(1, v), a.Times(2, v), a.Times(3, v));
		}

		float Times(int row, Vector4 v) { return this[row, 0] * v.x + this[row, 1] * v.y + this[row, 2] * v.z + this[row, 3] * v.w; }
	}
}
