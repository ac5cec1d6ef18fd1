/*
 * Shows a sale pack's icon on its button, either at once if the texture is already loaded or when
 * the pack's download event fires; UnsubscribeEvents removes that handler.
 */
namespace v1 {
	using UnityEngine;
	using UnityEngine.UI;

	public class SalePackButton {
		public Button button;
		public SalePack pack;
		
		public SalePackButton(Button button, SalePack pack) {
			this.button = button;
			this.pack = pack;
			
			if (pack.IconImage != null)
				SetButtonImage(pack.IconImage);
			else if (pack.IconImageURL != null)
				pack.OnImageDownloaded += SetButtonImage;
		}
		
		void SetButtonImage(Texture2D texture) {
			var icon = button.transform.Find("Anim/Icon").GetComponent<SpriteRenderer>();
            icon.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 1f);
			// At one pixel per unit, this fits the sprite to 128 by 128 units; for example, a
			// 256x64 texture gets scale (0.5, 2).
			icon.transform.localScale = new Vector3(128f/texture.width, 128f/texture.height);
		}
		
		public void UnsubscribeEvents() {
			pack.OnImageDownloaded -= SetButtonImage;
		}
	}
}
