/*
 * Four attachment kinds; region is 0 and thus the default value.
 */
namespace Spine {
	public enum AttachmentType { region, boundingbox, mesh, skinnedmesh }
}
