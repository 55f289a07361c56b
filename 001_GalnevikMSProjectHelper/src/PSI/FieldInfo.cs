/*
 * Abstract base holding only the display name that field descriptors share.
 */
namespace Galnevik.MSProjectHelper.PSI
{
	public abstract class FieldInfo
	{
		public string Name { get; set; }
	}
}
