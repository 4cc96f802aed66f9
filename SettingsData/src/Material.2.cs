/*
 * Copies one material-library row from a typed dataset into a serializable object whose dimensions
 * and texture id stay editable after the row is read. The constructor reads every column once, and
 * from then on the object keeps no link to the row. The texture id is held as a flag plus a
 * number, so a missing texture and a texture id of zero remain distinct. The nullable TextureID
 * property converts between that pair and callers.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

namespace SettingsData {
    #region Material

    [Serializable]
    public class Material {
        private int _ID;
        private string _name;
        private Double _width;
        private Double _height;
        private Double _thickness;

        private bool _hasTextureId;
        private int _textureID;

        public Material(ToolShopDataSet.MaterialLibraryRow row) {
            if (row == null) {
                throw new ArgumentNullException("row");
            }

            this._ID = row.MaterialID;
            this._name = row.MaterialName;
            this._width = row.MaterialWidth;
            this._height = row.MaterialHeight;
            this._thickness = row.MaterialThickness;

            // Reading TextureID from a typed row throws StrongTypingException when the column is
            // DBNull, which is why the null check runs first. Any such exception that still occurs
            // lands in the catch, which leaves TextureID returning null.
            try {
                this._hasTextureId = !row.IsTextureIDNull();
                this._textureID = row.IsTextureIDNull() ? 0 : row.TextureID;
            } catch (StrongTypingException) {
                this._hasTextureId = false;
            }
        }

        public int Id {
            get {
                return _ID;
            }
        }

        public string Name {
            get {
                return _name;
            }
        }

        public Double Width {
            get {
                return _width;
            }
            set {
                _width = value;
            }
        }

        public Double Height {
            get {
                return _height;
            }
            set {
                _height = value;
            }
        }

        public Double Thickness {
            get {
                return _thickness;
            }
            set {
                _thickness = value;
            }
        }

        public int? TextureID {
            get {
                if (!this._hasTextureId) {
                    return null;
                }
                return this._textureID;
            }
            set {
                // Assigning null only clears the flag. The old number stays in _textureID, but the
                // getter hides it until a new value is set.
                this._hasTextureId = value.HasValue;
                if (this._hasTextureId) {
                    this._textureID = value.Value;
                }
            }
        }
    }

    #endregion Material
}
