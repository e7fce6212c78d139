using TeltaZo.Platform;

namespace SolidWorksImporter
{
	/// <summary>
	/// Options panel of the cylinder primitive: the cone panel with one radius. The bottom radius box is
	/// hidden and follows the top one, so the cone command builds a cylinder.
	/// </summary>
	public class UIPrimitiveCylinder : UIPrimitiveCone
	{
		public UIPrimitiveCylinder(VPGASubDObject subD)
			: base(subD)
		{
			ParsedNumberBox radius = (ParsedNumberBox)Controls["tRadNB"];
			ParsedNumberBox bottom = (ParsedNumberBox)Controls["bRadNB"];
			bottom.Visible = Controls["bRadLabel"].Visible = false;
			Controls["tRadLabel"].Text = "Radius";
			radius.ValueChanged += (sender, e) => bottom.Value = radius.Value;
			radius.Value = bottom.Value;
		}
	}
}
