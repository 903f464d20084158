/*
 * Declares factories for region, mesh, skinned-mesh and bounding-box attachments of a skin; only
 * bounding boxes get no path.
 */
using System;

namespace Spine {
	public interface AttachmentLoader {
		RegionAttachment NewRegionAttachment (Skin skin, String name, String path);

		MeshAttachment NewMeshAttachment (Skin skin, String name, String path);

		SkinnedMeshAttachment NewSkinnedMeshAttachment (Skin skin, String name, String path);

		BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, String name);
	}
}
