/*
 * Holds one packer entry, a source asset and its packed sprite, and gives it a name, a comparison
 * size and name-based sort order.
 */
using UnityEngine;

namespace SimpleSpritePacker
{
	[System.Serializable]
	public class SPSpriteInfo : System.IComparable<SPSpriteInfo>
	{
		public Object source;
		public Sprite targetSprite;

		public string name
		{
			get
			{
				// Uses the packed sprite's name, then the source's, else empty.
				if (targetSprite != null)
					return targetSprite.name;
				
				if (source != null)
					return source.name;
				else
					return string.Empty;
			}
		}
		
		public Vector2 sizeForComparison
		{
			get
            {
				// Source wins: a Texture2D gives its pixel size, a Sprite its rect, and anything
				// else gives zero.
				if (source != null)
				{
					if (source is Texture2D)
					{
						return new Vector2(((Texture2D)source).width, ((Texture2D)source).height);
					}
					else if (source is Sprite)
					{
						return ((Sprite)source).rect.size;
					}
					else
					{
						return Vector2.zero;
					}
				}
				else if (targetSprite != null)
				{
					return targetSprite.rect.size;
				}
				
				return Vector2.zero;
			}
		}
		
		public int CompareTo(SPSpriteInfo other)
		{
			return name.CompareTo(other.name);
		}

	} // end SPSpriteInfo

} // end namespace
