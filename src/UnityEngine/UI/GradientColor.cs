/*
 * Adds a vertical color gradient to a UI graphic's mesh. It colors vertices in groups of four,
 * blending from BottomColor to TopColor, and Offset shifts the blend.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
	[AddComponentMenu("UI/Effects/Custom/Gradient", 14)]
	public class GradientColor : BaseMeshEffect
	{
		[SerializeField]
		[Range(-1.5f, 1.5f)]
		public float Offset = 0f;
		[SerializeField]
		public Color32 TopColor = Color.white;
		[SerializeField]
		public Color32 BottomColor = Color.black;

		protected GradientColor()
		{
		}

		private void ModifyVertices(VertexHelper vh)
		{
			var vert = new UIVertex();
			float y = 0;
			int topOrBottom = 0;
			for (int i = 0; i < vh.currentVertCount; i++)
			{
				vh.PopulateUIVertex(ref vert, i);
				// The code assumes each quad lists its two top vertices first, then its two bottom
				// vertices.
				if (topOrBottom == 0 || topOrBottom == 1)                    // 左上、右上の時
					y = 1.0f;
				else                              // 左下、右下の時
					y = 0.0f;
				++topOrBottom;
				if (4 <= topOrBottom)
					topOrBottom = 0;
				// Color32.Lerp clamps the blend to 0..1. With Offset 0.5, bottom vertices get a
				// halfway color and top vertices stay TopColor.
				vert.color = Color32.Lerp(BottomColor, TopColor, y + Offset);

				vh.SetUIVertex(vert, i);
			}
		}
		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive())
				return;
			ModifyVertices(vh);
		}
	}
}
