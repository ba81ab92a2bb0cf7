/*
 * Text content placed at a numeric position.
 */
namespace Formula
{
	public class TextInfo
	{
		public double Position { get; set; }
		public string Content { get; set; }
	}
}
