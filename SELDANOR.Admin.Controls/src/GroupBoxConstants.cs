/*
 * Holds shared integer constants: a sweep angle and minimum control dimensions.
 */
namespace SELDANOR.Admin.Controls
{
	public class GroupBoxConstants
	{
		public const int SweepAngle = 90;
		public const int MinControlHeight = 32;
		public const int MinControlWidth = 96;
	}
}
