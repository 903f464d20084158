/*
 * Loads an atlas page's texture by path; unloads a texture passed as object.
 */
namespace Spine {
	public interface TextureLoader {
		void Load (AtlasPage page, string path);
		void Unload (object texture);
	}
}
