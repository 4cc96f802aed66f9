/*
 * Holds a protobuf-net serializable snapshot of a material sheet: its identity, size, texture,
 * output and rail-cut state, and its remnant data. The Material constructor copies the listed
 * values from a live material. Potential remnants are a list of point lists and are not written
 * directly. Before serialization they are packed into RemnantInfo_2_0 entries, and after
 * deserialization those entries are unpacked back and the transfer list is cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using ProtoBuf;

namespace SettingsData
{
    //Proto version of Material
    [ProtoContract(UseProtoMembersOnly = true)]
    public class Material_Proto : IDisposable
    {
        /// <summary>
        /// The ProtoMember numbers, not the field names, identify each value in the serialized
        /// data, so renumbering would stop existing data from reading back correctly.
        /// </summary>
        [ProtoMember(1)]
        private int _id;
        [ProtoMember(2)]
        private string _name;
        [ProtoMember(3)]
        private double _width;
        [ProtoMember(4)]
        private double _height;
        [ProtoMember(5)]
        private double _thickness;
        [ProtoMember(6)]
        private bool _hasTextureID;
        [ProtoMember(7)]
        private int _textureID;
        /// <summary>
        /// Fields from 8 on are marked optional, so data written without them reads back with the
        /// initializer values shown here.
        /// </summary>
        [OptionalField, ProtoMember(8, IsRequired = false)]
        private bool _alreadyOutputted = false;
        [OptionalField, ProtoMember(9, IsRequired = false)]
        private bool _isRemnant = false;
        [OptionalField, ProtoMember(10, IsRequired = false)]
        private string _remnantShape = "";
        /// <summary>
        /// This is a transfer buffer only. It is filled from _potentialRemnants just before
        /// serialization, and after deserialization it is emptied back into that list and set to
        /// null.
        /// </summary>
        [OptionalField, ProtoMember(11, IsRequired = false)]
        private List<RemnantInfo_2_0> _remnantList;
        [OptionalField, ProtoMember(12, IsRequired = false)]
        private string _postRailCutShape = "";
        [ProtoMember(13, IsRequired = false), OptionalField]
        private bool _hasRailCut = false;
        [OptionalField, ProtoMember(14, IsRequired = false)]
        private string _outputFileName = "";
        /// <summary>
        /// Excluded from both serializers; its contents travel through _remnantList instead.
        /// </summary>
        [NonSerialized, ProtoIgnore]
        private IList<IList<double[]>> _potentialRemnants = new List<IList<double[]>>();
        /// <summary>
        /// With DefaultValue(true), protobuf-net omits a true value when writing, and an absent
        /// value leaves the initializer's true in place.
        /// </summary>
        [OptionalField, ProtoMember(15, IsRequired = false), DefaultValue(true)]
        public bool AddRemnantWhenReleased = true;

        public Material_Proto()
        {

        }
        /// <summary>
        /// Copies the state of a Material and throws ArgumentNullException for null. _textureID
        /// comes from TextureID2, and _remnantList stays unset until serialization builds it.
        /// </summary>
        public Material_Proto(Material other)
        {
            if (other == null)
                throw new ArgumentNullException("other");
            this._id = other.Id;
            this._name = other.Name;
            this._width = other.Width;
            this._height = other.Height;
            this._thickness = other.Thickness;
            this._hasTextureID = other.HasTextureID;
            this._textureID = other.TextureID2;
            this._alreadyOutputted = other.AlreadyOutputted;
            this._isRemnant = other.IsRemnant;
            this._remnantShape = other.RemnantShape;
            this._hasRailCut = other.HasRailCut;
            this._outputFileName = other.OutputFileName;
            this._postRailCutShape = other.PostRailCutShape;
            this._potentialRemnants = other.PotentialRemnants;
            this.AddRemnantWhenReleased = other.AddRemnantWhenReleased;
        }

        public int Id
        {
            get
            {
                return _id;
            }
        }
        /// <summary>
        /// Internal, so only this assembly can change a snapshot's id.
        /// </summary>
        internal void SetId(int i)
        {
            _id = i;
        }
        public string Name
        {
            get
            {
                return _name;
            }

        }
        [TypeConverter(typeof(ConvertToUnits))]
        public double Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        [TypeConverter(typeof(ConvertToUnits))]
        public double Height
        {
            get { return _height; }
            set { _height = value; }
        }
        [TypeConverter(typeof(ConvertToUnits))]
        public double Thickness
        {
            get { return _thickness; }
            set { _thickness = value; }
        }
        public int TextureID
        {
            get { return _textureID; }
            set { _textureID = value; }
        }
        public string PostRailCutShape
        {
            get { return _postRailCutShape; }
        }

        public bool HasTextureID
        {
            get { return _hasTextureID; }
            set { _hasTextureID = value; }
        }

        public bool AlreadyOutputted
        {
            get { return _alreadyOutputted; }
        }
        void SetAlreadyOutputted(bool alreadyOutputted)
        {
            this._alreadyOutputted = alreadyOutputted;
        }
        public bool IsRemnant
        {
            get { return _isRemnant; }
        }
        public string RemnantShape
        {
            get { return _remnantShape; }
            set { _remnantShape = value; }
        }
        public bool HasRailCut
        {
            get { return _hasRailCut; }
        }
        public IList<IList<double[]>> PotentialRemnants
        {
            get
            {
                return _potentialRemnants;
            }
        }

        public string OutputFileName
        {
            get
            {
                return _outputFileName;
            }
        }

        /// <summary>
        /// Runs before protobuf-net writes the object, turning each inner point list into one
        /// RemnantInfo_2_0, so three outlines yield three entries. A null or empty
        /// _potentialRemnants builds nothing and leaves _remnantList as it was.
        /// </summary>
        [ProtoBeforeSerialization]
        private void OnBeforeSerialization()
        {
            if (this._potentialRemnants != null)
            {
                if (this._potentialRemnants.Count > 0)
                {

                    this._remnantList = new List<RemnantInfo_2_0>();
                    IList<double[]> coordList;
                    foreach (IList<double[]> l in this._potentialRemnants)
                    {
                        coordList = l;
                        this._remnantList.Add(new RemnantInfo_2_0(coordList));
                    }
                }
            }
        }
        /// <summary>
        /// Runs after reading and always starts a fresh _potentialRemnants, so the list is never
        /// null afterward. It then rebuilds each outline from the entry's RemnantCoords_2_0 items,
        /// skipping entries with no list and any null points.
        /// </summary>
        [ProtoAfterDeserialization]
        private void OnAfterDeserialization()
        {
            this._potentialRemnants = new List<IList<double[]>>();
            if (this._remnantList != null)
            {
                List<double[]> list1;
                foreach (RemnantInfo_2_0 rInfo in _remnantList)
                {
                    if (rInfo.RemnantList == null)
                        continue;
                    list1 = new List<double[]>();
                    foreach (RemnantCoords_2_0 remToSave in rInfo.RemnantList)
                    {
                        if (remToSave != null)
                            list1.Add(remToSave.RemnantCoords);
                    }
                    // Only outlines with three or more points are kept: an entry that yields two
                    // points is dropped, and one that yields three is added.
                    if (list1.Count > 2)
                        this._potentialRemnants.Add(list1);
                }
                // Clears the buffer after unpacking; the next serialization rebuilds it, but only
                // if potential remnants exist.
                this._remnantList = null;
            }
        }

        #region IDisposable Members

        void IDisposable.Dispose()
        {

        }

        #endregion
    }
}
