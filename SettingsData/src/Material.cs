/*
 * Models a sheet of material with its size, thickness, optional texture id, optional remnant
 * outline and optional rail-cut outline, and records changes so they can be undone. Each guarded
 * setter or action first raises a cancellable Changing event, then writes the field, then raises
 * its own Changed event and the shared SheetPropertyChanged event. Every constructor, and
 * deserialization, calls SetUpUndoListeners, which subscribes the sheet to its own events. Its
 * Changing handlers park the old value in _changedFromThisUndoValue, and its Changed handlers turn
 * that value into an UndoObj on _undoList. DoUndo pops the newest entry and writes the old value
 * straight into the fields, so undoing raises only SheetPropertyChanged. Outlines are kept as
 * strings encoded by MaterialLibraryRow and decoded to lists of [x, y] arrays when asked for.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

using CaldaRen.DelegateTypes;
using ArtGeometry;

namespace SettingsData
{
   [Serializable]
   public partial class Material : IDisposable
   {
      #region Properties and Fields

      // Properties -------------------------------------------------------------------------
      private int     _ID;
      private string  _name;
      private double  _width;
      private double  _height;
      private double  _thickness;

      /// <summary>
      /// _hasTextureId tells whether _textureID means anything; TextureID returns null when it is
      /// false, whatever _textureID holds.
      /// </summary>
      private bool     _hasTextureId = false;
      private int      _textureID;

      /// <summary>
      /// OptionalField lets streams written without these fields still deserialize; a missing field
      /// keeps its type's default, because field initializers do not run during deserialization.
      /// </summary>
      [OptionalField]
      private bool     _alreadyOutputted;

      [OptionalField]
      private bool     _isRemnant;
      [OptionalField]
      private string   _remnantShape;
      /// <summary>
      /// Holds _potentialRemnants as nested ArrayLists only around serialization;
      /// PopulateSerializableForms fills it and PopulateFromSerializableForms empties it again.
      /// </summary>
      [OptionalField]
      private ArrayList _potentialRemnantsSerializableForm;

      /// <summary>
      /// Encoded outline left after the rail cut; it is read by GetPostRailCutShape only while
      /// _hasRailCut is true.
      /// </summary>
      [OptionalField]
      private string   _postRailCutShape;
      [OptionalField]
      private bool     _hasRailCut = false;

      [OptionalField]
      private string   _outputFileName;
      /// <summary>
      /// When read from a stream that lacks this field, it comes back false rather than true, since
      /// the initializer only runs in constructors.
      /// </summary>
      [OptionalField]
      public bool AddRemnantWhenReleased = true;

      // Events   =========================================================================
      /// <summary>
      /// This event is fired when the width property is attempting to be set.
      /// </summary>
      [NonSerialized]
      private EventHandler<ValueChangingEventArgs<double>> WidthChangingEvent;

      /// <summary>
      /// This event is fired right after the width property has been successfully set.
      /// </summary>
      [NonSerialized]
      private EventHandler WidthChangedEvent;

      /// <summary>
      /// This event is fired when the height property is attempting to be set.
      /// </summary>
      [NonSerialized]
      private EventHandler<ValueChangingEventArgs<double>> HeightChangingEvent;

      /// <summary>
      /// This event is fired right after the height property has been successfully set.
      /// </summary>
      [NonSerialized]
      private EventHandler HeightChangedEvent;

      /// <summary>
      /// This event is fired when the thickness property is attempting to be set.
      /// </summary>
      [NonSerialized]
      private EventHandler<ValueChangingEventArgs<double>> ThicknessChangingEvent;

      /// <summary>
      /// This event is fired right after the thickness property has been successfully set.
      /// </summary>
      [NonSerialized]
      private EventHandler ThicknessChangedEvent;

      /// <summary>
      /// This event is fired when the texture id property is attempting to be set.
      /// </summary>
      [NonSerialized]
      private EventHandler<ValueChangingEventArgs<int?>> TextureIDChangingEvent;
      
      /// <summary>
      /// This event is fired right after the texture ID property has been successfully set.
      /// </summary>
      [NonSerialized]
      private EventHandler TextureIDChangedEvent;

      /// <summary>
      /// This event is fired right after the AlreadyOutput property is set
      /// </summary>
      [NonSerialized]
      private EventHandler AlreadyOutputtedChangedEvent;

      /// <summary>
      /// This event is fired when someone is attempting to set the remnant shape.
      /// </summary>
      [NonSerialized]
      private EventHandler<ValueChangingEventArgs<string>> RemnantShapeChangingEvent;

      /// <summary>
      /// This event is fired when the remnant shape has successfully been set.
      /// </summary>
      [NonSerialized]
      private EventHandler RemnantShapeChangedEvent;

      /// <summary>
      /// This event is fired when someone is attempting to set the post rail shape.
      /// </summary>
      [NonSerialized]
      private EventHandler<ValueChangingEventArgs<KeyValuePair<IList<double[]>, IList<IList<double[]>>>>> SettingPostRailCutShapeEvent;

      /// <summary>
      /// This event is fired when the post rail shape has been successfully set.
      /// </summary>
      [NonSerialized]
      private EventHandler PostRailCutShapeSetEvent;

      /// <summary>
      /// This event is fired when the sheet has been committed to output.
      /// </summary>
      [NonSerialized]
      private EventHandler CommitedToOutputEvent;

      /// <summary>
      /// This event is fired when someone is attempting to remove the rail cut.
      /// </summary>
      [NonSerialized]
      private CancelEventHandler RemovingRailCutEvent;

      /// <summary>
      /// This event is fired when the rail cut has successfully been removed.
      /// </summary>
      [NonSerialized]
      private EventHandler RemovedRailCutEvent;

      /// <summary>
      /// Raised after every successful change and after every DoUndo, carrying the ChangeType
      /// involved.
      /// </summary>
      [NonSerialized]
      private EventHandler<MaterialChangedEventArgs> SheetPropertyChangedEvent;

      [NonSerialized]
      private EventHandler RotatedClockwiseEvent;

      [NonSerialized]
      private EventHandler RotatedAntiClockwiseEvent;

      /// <summary>
      /// Names each change kind for SheetPropertyChanged and for undo entries;
      /// UndoObj.ReverseChanges throws NotImplementedException for AddSheet, RemoveSheet,
      /// AlreadyOutput and CommitedToOutput.
      /// </summary>
      public enum ChangeType
      {
         Height,
         RemoveRailCut,
         RemnantShapeChange,
         AddRailCut,
         TextureID,
         Thickness,
         Width,
         AlreadyOutput,
         CommitedToOutput,
         RotateClockwise,
         RotateCounterClockwise,
         AddSheet,
         RemoveSheet,
      }

      /// <summary>
      /// Null means the undo handlers are not attached; HasUndoListeners tests only this.
      /// </summary>
      [NonSerialized]
      private List<UndoObj>    _undoList;
      /// <summary>
      /// This initializer only runs in constructors; after deserialization
      /// PopulateFromSerializableForms builds the list instead.
      /// </summary>
      [NonSerialized]
      private IList<IList<double[]>> _potentialRemnants      = new List<IList<double[]>>();
      /// <summary>
      /// Old value captured by a Changing handler; the next AddToUndoList stores it in an entry and
      /// resets it to null.
      /// </summary>
      [NonSerialized]
      private object           _changedFromThisUndoValue;
      /// <summary>
      /// While true, every undo handler returns at once: nothing is captured, recorded or cleared.
      /// </summary>
      [NonSerialized]
      private bool _suspendUndoListeners;
      #endregion ======================================================================


      /// <summary>
      /// Builds a sheet from a library row; the row's values become the starting state, the undo
      /// list starts empty and AlreadyOutputted starts false.
      /// </summary>
      public Material( ToolShopDataSet.MaterialLibraryRow row )
      {
         if( row == null )
         {
            throw new ArgumentNullException("row");
         }
         _ID            = row.MaterialID;
         _name          = row.MaterialName;
         _width         = row.MaterialWidth;
         _height        = row.MaterialHeight;
         _thickness     = row.MaterialThickness;

         // Below, if the table does not have the remnant shape option, that's ready.
         // We don't want to have a problem reading in legacy files.
         try 
         { 
            _isRemnant = row.Remnant;
         }
         catch ( StrongTypingException )
         {
            _isRemnant = false;
         }
         try 
         { 
            _remnantShape = row.RemnantShape;
         }
         catch ( StrongTypingException )
         {
            _remnantShape = null;
         }
         // If the texture column cannot be read, the sheet has no texture and _textureID keeps its
         // default of 0.
         try
         {
            _hasTextureId = !row.IsTextureIDNull();
            // A null texture column stores 0 while _hasTextureId is false, so TextureID still
            // reports null.
            _textureID = row.IsTextureIDNull() ? 0 : row.TextureID;
         }
         catch ( StrongTypingException )
         {
            _hasTextureId = false;
         }

         _alreadyOutputted = false;

         SetUpUndoListeners();
      }

      /// <summary>
      /// Copies only id, name, size, texture and remnant outline; rail cut, potential remnants,
      /// output file name and subscribers are not carried over, the copy is never marked as output,
      /// and AddRemnantWhenReleased takes its initializer value.
      /// </summary>
      public Material( Material other )
      {
         if( other == null )
         {
            throw new ArgumentNullException("other");
         }
         _ID            = other._ID;
         _name          = other._name;
         _width         = other._width;
         _height        = other._height;
         _thickness     = other._thickness;
         _hasTextureId  = other._hasTextureId;
         _textureID     = other._textureID;
         _isRemnant     = other._isRemnant;
         _remnantShape  = other._remnantShape;
         _alreadyOutputted = false;
         SetUpUndoListeners();
      }

      /// <summary>
      /// Restores every persisted field from a Material_Proto, output state and rail cut included;
      /// the potential remnants list is assigned exactly as PotentialRemnants returns it.
      /// </summary>
      public Material( Material_Proto other )
      {
         if( other == null )
         {
            throw new ArgumentNullException("other");
         }
         _ID            = other.Id;
         _name          = other.Name;
         _width         = other.Width;
         _height        = other.Height;
         _thickness     = other.Thickness;
         _hasTextureId  = other.HasTextureID;
         _textureID     = other.TextureID;
         _isRemnant     = other.IsRemnant;
         _remnantShape  = other.RemnantShape;
         _alreadyOutputted = other.AlreadyOutputted;
         _potentialRemnants = other.PotentialRemnants;
         _postRailCutShape = other.PostRailCutShape;
         _hasRailCut = other.HasRailCut;
         _outputFileName = other.OutputFileName;
         AddRemnantWhenReleased = other.AddRemnantWhenReleased;

         SetUpUndoListeners();
      }

      /// <summary>
      /// Makes a sheet with id -1 from another sheet. With a null shape it keeps the other sheet's
      /// size and remnant state; with a shape it becomes a remnant whose encoded outline is that
      /// shape.
      /// </summary>
      public Material( Material other, IList<double[]> shape )
      {
         if( other == null )
         {
            throw new ArgumentNullException("other");
         }
         _ID            = -1;
         _name          = other._name;
         _thickness     = other._thickness;
         _hasTextureId  = other._hasTextureId;
         _textureID     = other._textureID;
         if ( shape == null )
         {
            _width = other._width;
            _height = other._height;
            _isRemnant = other._isRemnant;
            _remnantShape = other._remnantShape;
         }
         else
         {
            _isRemnant = true;
            _remnantShape = ToolShopDataSet.MaterialLibraryRow.ConvertFromCoordinates( shape );
            _alreadyOutputted = false;
            double xmin, ymin;
            // Width and height take the bounding box's maximum x and y, and xmin and ymin are
            // discarded; e.g. points (2,1), (10,1), (10,5), (2,5) give width 10 and height 5, so
            // these equal the outline's extent only when its lowest corner sits at 0,0.
            GetBoundingBoxOfShape( shape, out xmin, out ymin, out _width, out _height );
         }
         SetUpUndoListeners();
      }
      #region Properites --------------------------------------------------------------------------

      public int Id
      {
         get => _ID;
      }

      /// <summary>
      /// Changes the id directly, with no event and no undo entry.
      /// </summary>
      internal void SetId( int id )
      {
         _ID = id;
      }

      public string Name
      {
         get => _name;
      }

      /// <summary>
      /// Please don't use this method to simply change the units on the Sheet.  Use the Units
      /// property of the MaterialProps if you	 want to do that.
      /// </summary>
      [TypeConverter(typeof(ConvertToUnits))]
      public double Width
      {
         get => _width;
         set
         {
            // An equal value skips everything, so no event fires and no undo entry is made; if a
            // WidthChanging handler leaves Cancel set, _width stays and no Changed event fires.
            // NaN compares unequal to every value, so assigning NaN always takes the event path.
            if( value != _width && OnWidthIsChanging( value ) )
            {
               _width = value;
               OnWidthHasChanged();
            }
         }
      }

      /// <summary>
      /// Please don't use this method to simply change the units on the Sheet.  Use the Units
      /// property of the MaterialProps if you	 want to do that.
      /// </summary>
      [TypeConverter(typeof(ConvertToUnits))]
      public double Height
      {
         get => _height;
         set
         {
            // Same guard as Width: an equal or cancelled value leaves _height as it is and raises
            // no Changed event.
            if( value != _height && OnHeightIsChanging( value ) )
            {
               _height = value;
               OnHeightHasChanged();
            }
         }
      }

      /// <summary>
      /// Please don't use this method to simply change the units on the Sheet.  Use the Units
      /// property of the MaterialProps if you	 want to do that.
      /// </summary>
      [TypeConverter(typeof(ConvertToUnits))]
      public double Thickness
      {
         get => _thickness;
         set
         {
            if( value != _thickness && OnThicknessIsChanging( value ) )
            {
               _thickness = value;
               OnThicknessHasChanged();
            }
         }
      }

      /// <summary>
      /// Returns null whenever _hasTextureId is false, so an old _textureID stays hidden.
      /// </summary>
      public int? TextureID
      {
         get
         { 
            if( _hasTextureId == false ) 
            { 
               return null;
            }
            else
            { 
               return _textureID; 
            }
         }
         set
         {
            // The comparison uses the nullable getter, so setting null on a sheet without a
            // texture does nothing; setting null clears only the flag and leaves _textureID as it
            // was.
            if( value != TextureID && OnTextureIDIsChanging( value ) )
            {
               _hasTextureId = value.HasValue;
               if ( _hasTextureId )
               {
                  _textureID = value.Value;
               }
               OnTextureIdHasChanged();
            }
         }
      }

      /// <summary>
      /// Reads and writes _textureID directly, ignoring _hasTextureId, with no events and no undo
      /// entry.
      /// </summary>
      public int TextureID2
      {
         get => _textureID;
         set => _textureID = value;
      }

      public string PostRailCutShape => _postRailCutShape;

      /// <summary>
      /// Setting the flag directly raises no event and adds no undo entry; turning it on exposes
      /// whatever _textureID holds.
      /// </summary>
      public bool HasTextureID
      {
         get => _hasTextureId;
         set => _hasTextureId = value;
      }

      public bool AlreadyOutputted
      {
         get => _alreadyOutputted;
      }

      /// <summary>
      /// Only a real change raises AlreadyOutputtedChanged; a change to true then empties the undo
      /// list through the undo handler.
      /// </summary>
      private void UpdateAlreadyOutputted( bool value )
      {
         if( value != _alreadyOutputted )
         {
            _alreadyOutputted = value;
            OnAlreadyOutputtedHasChanged();
         }
      }

      /// <summary>
      /// If this is a new sheet from cutting out ...the units may not be correct.
      /// </summary>
      public bool IsRemnant => _isRemnant;


      /// <summary>
      /// Returns null or a string of the form : ((x1,y1);(x2,y2));((x3,y3);(x4,y4));
      /// Outer parentheses are not necessary.
      /// Points are in English units currently.  That may change.  Each pair of 
      /// points is interpreted as a line segment.  The line segments must comprise a
      /// path that closes.
      /// </summary>
      public string RemnantShape
      {
         get => _remnantShape;
         set
         {
            // Strings are compared by value, and the new string is stored as given without being
            // decoded.
            if( value != _remnantShape && OnRemnantShapeIsChanging( value ) )
            {
               _remnantShape = value;
               OnRemnantShapeHasChanged();
            }
         }
      }

      public bool HasRailCut => _hasRailCut;

      /// <summary>
      /// Returns the stored list itself; it is null after RemoveRailCut or after an added rail cut
      /// is undone.
      /// </summary>
      public IList<IList<double[]>> PotentialRemnants => _potentialRemnants;

      public string OutputFileName => _outputFileName;

      #endregion Properites -------------------------------------------------------------------------
      
      /// <summary>
      /// Retrieves the sheet shape based upon the width and height of the remnant,
      /// or if the remnant shape is null or empty, just straight up.
      /// </summary>
      public IList<double[]> GetSheetShape()
      {
         // A sheet that is not a remnant, or a remnant without an outline string, is a Width by
         // Height rectangle.
         if ( !_isRemnant || _remnantShape == null || _remnantShape == string.Empty )
         {
            return MakeRectangularShape( Width, Height );
         }
         else
         {
            IList<double[]> l = ToolShopDataSet.MaterialLibraryRow.ConvertToCoordinates( RemnantShape );
            // A string that fails to decode or gives fewer than three points cannot enclose an
            // area, so the rectangle is used instead.
            if ( l == null || l.Count < 3 )
            {
               return MakeRectangularShape( Width, Height );
            }
            return l;
         }
      }

      /// <summary>
      /// Returns the outline after the rail cut, or GetSheetShape when there is no rail cut. A
      /// stored rail-cut string that decodes to fewer than three points falls back to the plain
      /// rectangle, not to the remnant outline.
      /// </summary>
      public IList<double[]> GetPostRailCutShape()
      {
         if ( !HasRailCut || _postRailCutShape == null )
         {
            return GetSheetShape();
         }
         else
         {
            IList<double[]> l = ToolShopDataSet.MaterialLibraryRow.ConvertToCoordinates( _postRailCutShape );
            if ( l == null || l.Count < 3 )
            {
               return MakeRectangularShape( Width, Height );
            }
            return l;
         }
      }

      /// <summary>
      /// Area of the current sheet outline: entries that are null or have fewer than two
      /// coordinates are skipped, and the rest are passed in order to DSegment2D.Area as vectors.
      /// </summary>
      public double GetSheetSize()
      {
         IList<double[]> s = GetSheetShape();
         List<DPoint2D> l = new List<DPoint2D>();
         foreach( double[] ds in s )
         {
            if( ds != null && ds.Length > 1 )
            {
               l.Add( new DPoint2D( ds[ 0 ], ds[ 1 ] ) );
            }
         }
         return DSegment2D.Area( l.ConvertAll( p => p.ToVector2D() ) );
      }

      /// <summary>
      /// Changing handlers receive the new outline and potential remnants together; if none
      /// cancels, the outline is stored encoded, the remnants list is stored as given and
      /// HasRailCut becomes true.
      /// </summary>
      public void SetPostRailCutShape( IList<double[]> newShape, IList<IList<double[]>> potentialRemnants )
      {
         if( OnPostRailCutShapeIsChanging( newShape, potentialRemnants ) )
         {
            _postRailCutShape = ToolShopDataSet.MaterialLibraryRow.ConvertFromCoordinates( newShape );
            _potentialRemnants = potentialRemnants;
            _hasRailCut = true;
            OnPostRailCutShapeHasChanged();
         }
      }

      /// <summary>
      /// This should not be called more than once.  Use CommitToOutput if you want the 
      /// output file to actually be written.
      /// </summary>
      public void SetOutputFile( string fileName )
      {
         _outputFileName = fileName;
      }
      /// <summary>
      /// Unlike SetOutputFile, this marks the sheet as output and raises CommitedToOutput; with
      /// undo handlers attached, both steps empty the undo list, so earlier changes can no longer
      /// be undone.
      /// </summary>
      public void CommitToOutput( string fileName )
      {
         _outputFileName = fileName;
         UpdateAlreadyOutputted( true );
         OnCommitedToOutput();
      }

      /// <summary>
      /// A RemovingRailCut handler may cancel through CancelEventArgs; otherwise the rail-cut
      /// outline and potential remnants are dropped and RemovedRailCut follows.
      /// </summary>
      public void RemoveRailCut()
      {
         if( OnRemovingRailCut() )
         {
            _potentialRemnants = null;
            _postRailCutShape = null;
            _hasRailCut = false;
            OnRailCutRemoved();
         }
      }


      /// <summary>
      /// Corners are listed as (0,0), (0,h), (w,h), (w,0); e.g. width 48 and height 96 give (0,0),
      /// (0,96), (48,96), (48,0).
      /// </summary>
      private IList<double[]> MakeRectangularShape( double width, double height )
      {
         List< double[] > l = new List<double[]>();
         l.Add( new double[] { 0,0 } );
         l.Add( new double[] { 0, height } );
         l.Add( new double[] { width, height } );
         l.Add( new double[] { width, 0 } );
         return l;
      }

      /// <summary>
      /// Swaps Width and Height through their setters, so each swap raises its own events and, when
      /// the two differ, makes its own undo entry; a remnant's outline is also rotated and stored
      /// through RemnantShape. Undoing a turn of a plain 48 by 96 sheet takes three DoUndo calls:
      /// the RotateClockwise entry, which restores nothing, then Height, then Width.
      /// </summary>
      public void Rotate90CW()
      {
         if ( !_isRemnant || _remnantShape == null || _remnantShape == string.Empty )
         {
            double t = Width;
            Width = Height;
            Height = t;
         }
         else
         {
            double t = Width;
            Width = Height;
            Height = t;
            // GetSheetShape decodes the stored string here, so the outline rotated is the one from
            // before this call; only a failed decode falls back to a rectangle built from the
            // already swapped sizes.
            RemnantShape = ToolShopDataSet.MaterialLibraryRow.ConvertFromCoordinates( 
               Rotate90CW( GetSheetShape() ) );
         }
         OnRotatedSheet(false);
      }

      /// <summary>
      /// Mirror of Rotate90CW: it raises SheetRotatedAntiClockwise, and the undo handler records
      /// RotateCounterClockwise.
      /// </summary>
      public void Rotate90CCW()
      {
         if ( !_isRemnant || _remnantShape == null || _remnantShape == string.Empty )
         {
            double t = Width;
            Width = Height;
            Height = t;
         }
         else
         {
            double t = Width;
            Width = Height;
            Height = t;
            RemnantShape = ToolShopDataSet.MaterialLibraryRow.ConvertFromCoordinates( 
               Rotate90CCW( GetSheetShape() ) );
         }
         OnRotatedSheet(true);
      }


      #region Event Handlers -----------------------------------------------------------------

      /// <summary>
      /// Custom accessors keep subscribers in the private NonSerialized delegate fields, so
      /// subscriptions are not written out with the sheet and are gone after deserialization.
      /// </summary>
      public event EventHandler<ValueChangingEventArgs<double>> WidthChanging
      {
         add => WidthChangingEvent += value;
         remove => WidthChangingEvent -= value;
      }
      public event EventHandler WidthChanged
      {
         add => WidthChangedEvent += value;
         remove => WidthChangedEvent -= value;
      }

      public event EventHandler<ValueChangingEventArgs<double>> HeightChanging
      {
         add => HeightChangingEvent += value;
         remove => HeightChangingEvent -= value;
      }
      public event EventHandler HeightChanged
      {
         add => HeightChangedEvent += value;
         remove => HeightChangedEvent -= value;
      }


      public event EventHandler<ValueChangingEventArgs<double>> ThicknessChanging
      {
         add => ThicknessChangingEvent += value;
         remove => ThicknessChangingEvent -= value;
      }
      public event EventHandler ThicknessChanged
      {
         add => ThicknessChangedEvent += value;
         remove => ThicknessChangedEvent -= value;
      }
      

      public event EventHandler<ValueChangingEventArgs<int?>> TextureIDChanging
      {
         add => TextureIDChangingEvent += value;
         remove => TextureIDChangingEvent -= value;
      }
      public event EventHandler TextureIDChanged
      {
         add => TextureIDChangedEvent += value;
         remove => TextureIDChangedEvent -= value;
      }

      public event EventHandler AlreadyOutputtedChanged
      {
         add => AlreadyOutputtedChangedEvent += value;
         remove => AlreadyOutputtedChangedEvent -= value;
      }


      public event EventHandler<ValueChangingEventArgs<string>> RemnantShapeChanging
      {
         add => RemnantShapeChangingEvent += value;
         remove => RemnantShapeChangingEvent -= value;
      }
      public event EventHandler RemnantShapeChanged
      {
         add => RemnantShapeChangedEvent += value;
         remove => RemnantShapeChangedEvent -= value;
      }

      public event EventHandler<ValueChangingEventArgs<KeyValuePair<IList<double[]>, IList<IList<double[]>>>>> SettingPostRailCutShape
      {
         add => SettingPostRailCutShapeEvent += value;
         remove => SettingPostRailCutShapeEvent -= value;
      }
      public event EventHandler PostRailCutShapeSet
      {
         add => PostRailCutShapeSetEvent += value;
         remove => PostRailCutShapeSetEvent -= value;
      }
      public event EventHandler CommitedToOutput
      {
         add => CommitedToOutputEvent += value;
         remove => CommitedToOutputEvent -= value;
      }


      public event CancelEventHandler RemovingRailCut
      {
         add => RemovingRailCutEvent += value;
         remove => RemovingRailCutEvent -= value;
      }
      public event EventHandler RemovedRailCut
      {
         add => RemovedRailCutEvent += value;
         remove => RemovedRailCutEvent -= value;
      }

      /// <summary>
      /// Raised for every recorded change and for each DoUndo; subscribers receive the ChangeType
      /// in MaterialChangedEventArgs.
      /// </summary>
      public event EventHandler<MaterialChangedEventArgs> SheetPropertyChanged
      {
         add => SheetPropertyChangedEvent += value;
         remove => SheetPropertyChangedEvent -= value;
      }


      public event EventHandler SheetRotatedClockwise
      {
         add => RotatedClockwiseEvent += value;
         remove => RotatedClockwiseEvent -= value;
      }
      public event EventHandler SheetRotatedAntiClockwise
      {
         add => RotatedAntiClockwiseEvent += value;
         remove => RotatedAntiClockwiseEvent -= value;
      }

      #endregion -----------------------------------------------------------------------------

      #region Event Notifiers ----------------------------------------------------------------

      /// <summary>
      /// Returns true when no handler is attached; otherwise it passes newWidth in
      /// ValueChangingEventArgs and returns false if Cancel is set once all handlers have run. The
      /// local named oldAlreadyOutput only carries that Cancel flag, and the other Changing
      /// notifiers follow the same pattern.
      /// </summary>
      private bool OnWidthIsChanging( double newWidth )
      {
         bool oldAlreadyOutput = false;
         if( WidthChangingEvent != null )
         {
            ValueChangingEventArgs<double> a = new ValueChangingEventArgs<double>( );
            a.Value = newWidth;
            WidthChangingEvent( this, a );
            oldAlreadyOutput = a.Cancel;
         }
         return !oldAlreadyOutput;
      }

      /// <summary>
      /// The specific Changed event runs first, so the undo entry already exists when
      /// SheetPropertyChanged subscribers see the change.
      /// </summary>
      private void OnWidthHasChanged( )
      {
         if( WidthChangedEvent != null )
         {
            WidthChangedEvent( this, new EventArgs() );
         }
         OnSheetPropertyChanged( ChangeType.Width, true );
      }

      private bool OnHeightIsChanging( double newHeight )
      {
         bool oldAlreadyOutput = false;
         if( HeightChangingEvent != null )
         {
            ValueChangingEventArgs<double> a = new ValueChangingEventArgs<double>( );
            a.Value = newHeight;
            HeightChangingEvent( this, a );
            oldAlreadyOutput = a.Cancel;
         }
         return !oldAlreadyOutput;
      }

      private void OnHeightHasChanged( )
      {
         if( HeightChangedEvent != null )
         {
            HeightChangedEvent( this, new EventArgs() );
         }
         OnSheetPropertyChanged( ChangeType.Height, true );
      }

      private bool OnThicknessIsChanging( double newThickness )
      {
         bool oldAlreadyOutput = false;
         if( ThicknessChangingEvent != null )
         {
            ValueChangingEventArgs<double> a = new ValueChangingEventArgs<double>( );
            a.Value = newThickness;
            ThicknessChangingEvent( this, a );
            oldAlreadyOutput = a.Cancel;
         }
         return !oldAlreadyOutput;
      }

      private void OnThicknessHasChanged()
      {
         if( ThicknessChangedEvent != null )
         {
            ThicknessChangedEvent( this, new EventArgs() );
         }
         OnSheetPropertyChanged( ChangeType.Thickness, true );
      }

      private bool OnTextureIDIsChanging( int? newTextureID )
      {
         bool oldAlreadyOutput = false;
         if( TextureIDChangingEvent != null )
         {
            ValueChangingEventArgs<int?> a = new ValueChangingEventArgs<int?>( );
            a.Value = newTextureID;
            TextureIDChangingEvent( this, a );
            oldAlreadyOutput = a.Cancel;
         }
         return !oldAlreadyOutput;
      }
      private void OnTextureIdHasChanged()
      {
         if( TextureIDChangedEvent != null )
         {
            TextureIDChangedEvent( this, new EventArgs() );
         }
         OnSheetPropertyChanged( ChangeType.TextureID, true );
      }

      /// <summary>
      /// Passes false as the last flag, as OnCommitedToOutput does; the other change notifiers pass
      /// true.
      /// </summary>
      private void OnAlreadyOutputtedHasChanged()
      {
         if( AlreadyOutputtedChangedEvent != null )
         {
            AlreadyOutputtedChangedEvent( this, new EventArgs() );
         }
         OnSheetPropertyChanged( ChangeType.AlreadyOutput, false );
      }

      private bool OnRemnantShapeIsChanging( string newShape )
      {
         bool oldAlreadyOutput = false;
         if( RemnantShapeChangingEvent != null )
         {
            ValueChangingEventArgs<string> a = new ValueChangingEventArgs<string>( );
            a.Value = newShape;
            RemnantShapeChangingEvent( this, a );
            oldAlreadyOutput = a.Cancel;
         }
         return !oldAlreadyOutput;
      }
      private void OnRemnantShapeHasChanged()
      {
         if( RemnantShapeChangedEvent != null )
         {
            RemnantShapeChangedEvent( this, new EventArgs() );
         }
         OnSheetPropertyChanged( ChangeType.RemnantShapeChange, true );
      }

      private bool OnPostRailCutShapeIsChanging( IList<double[]> newShape,
                                                 IList<IList<double[]>> potentialRemnants )
      {
         bool oldAlreadyOutput = false;
         if( SettingPostRailCutShapeEvent != null )
         {
            ValueChangingEventArgs<KeyValuePair<IList<double[]>, IList<IList<double[]>>>> a 
               = new ValueChangingEventArgs<KeyValuePair<IList<double[]>, IList<IList<double[]>>>>();
            // Both arguments travel as one KeyValuePair, so a handler can inspect the outline and
            // the remnants together.
            a.Value = new KeyValuePair<IList<double[]>, IList<IList<double[]>>>( newShape, potentialRemnants );
            SettingPostRailCutShapeEvent( this, a );
            oldAlreadyOutput = a.Cancel;
         }
         return !oldAlreadyOutput;
      }
      private void OnPostRailCutShapeHasChanged()
      {
         if( PostRailCutShapeSetEvent != null )
         {
            PostRailCutShapeSetEvent( this, new EventArgs() );
         }
         OnSheetPropertyChanged( ChangeType.AddRailCut, true );
      }
      private void OnCommitedToOutput()
      {
         if( CommitedToOutputEvent != null )
         {
            CommitedToOutputEvent( this, new EventArgs() );
         }
         OnSheetPropertyChanged( ChangeType.CommitedToOutput, false );
      }

      /// <summary>
      /// Uses plain CancelEventArgs because no new value is proposed.
      /// </summary>
      private bool OnRemovingRailCut()
      {
         bool oldAlreadyOutput = false;
         if( RemovingRailCutEvent != null )
         {
            CancelEventArgs a = new CancelEventArgs( );
            RemovingRailCutEvent( this, a );
            oldAlreadyOutput = a.Cancel;
         }
         return !oldAlreadyOutput;
      }
      private void OnRailCutRemoved()
      {
         if( RemovedRailCutEvent != null )
         {
            RemovedRailCutEvent( this, new EventArgs() );
         }
         OnSheetPropertyChanged( ChangeType.RemoveRailCut, true );
      }

      /// <summary>
      /// True means anticlockwise, as Rotate90CCW passes; false means clockwise.
      /// </summary>
      private void OnRotatedSheet( bool b )
      {

         if( b )
         {
            if( RotatedAntiClockwiseEvent != null )
            {
               RotatedAntiClockwiseEvent( this, new EventArgs());
            }
            OnSheetPropertyChanged( ChangeType.RotateCounterClockwise, true );
         }
         else
         {
            if( RotatedClockwiseEvent != null )
            {
               RotatedClockwiseEvent( this, new EventArgs() );
            }
            OnSheetPropertyChanged( ChangeType.RotateClockwise, true );
         }
      }

      /// <summary>
      /// Undo raises only SheetPropertyChanged, never the specific Changed events, and uses the
      /// three-argument MaterialChangedEventArgs constructor with true where change notices pass
      /// false.
      /// </summary>
      private void OnSheetPropertyUndone( ChangeType type )
      {
         if( SheetPropertyChangedEvent != null )
         {
            SheetPropertyChangedEvent( this, new MaterialChangedEventArgs( type, true, -1 ) );
         }
      }

      private void OnSheetPropertyChanged( ChangeType type, bool resizable )
      {
         if( SheetPropertyChangedEvent != null )
         {
            SheetPropertyChangedEvent( this, new MaterialChangedEventArgs( type, false, resizable, -1 ) );
         }
      }
      #endregion -----------------------------------------------------------------------------

      #region UndoStuff --------------------------------------------------------------------------

      /// <summary>
      /// Attachment is tracked by _undoList alone: SetUpUndoListeners creates it and
      /// RemoveUndoListeners sets it to null.
      /// </summary>
      internal bool HasUndoListeners()
      {
         if( _undoList == null )
         {
            return false;
         }
         else
         {
            return true;
         }
      }

      /// <summary>
      /// Undo is last-in, first-out, and the entry is removed before ReverseChanges, so an
      /// exception thrown there still drops it. ReverseChanges writes fields directly, so no
      /// Changing or Changed event fires and no new entry is recorded.
      /// </summary>
      internal void DoUndo()
      {
         if( _undoList == null || _undoList.Count == 0 )
         {
            // Detached handlers and an empty list both throw ApplicationException instead of doing
            // nothing.
            throw new ApplicationException("This is not undo-able.");
         }
         UndoObj act = _undoList[_undoList.Count - 1];
         _undoList.RemoveAt( _undoList.Count - 1 );
         act.ReverseChanges();
         OnSheetPropertyUndone( act.Type );
      }

      /// <summary>
      /// Attaches the sheet's own undo handlers once; a second call returns because _undoList
      /// already exists. Attached from a constructor, they run before any handler added later, so
      /// the old value is captured before outside handlers see the event.
      /// </summary>
      internal void SetUpUndoListeners()
      {
         if( HasUndoListeners() )
         {
            return;
         }
         _undoList = new List<UndoObj>();
         AlreadyOutputtedChanged += new EventHandler(OnUndoListeners_AlreadyOutputtedChanged_);
         CommitedToOutput += new EventHandler( OnUndoListeners_CommitedToOutput );
         HeightChanged += new EventHandler(OnUndoListeners_HeightChanged_);
         HeightChanging += new EventHandler<ValueChangingEventArgs<double>>(OnUndoListeners_HeightChanging_);
         PostRailCutShapeSet += new EventHandler(OnUndoListeners_PostRailCutShapeSet_);
         RemnantShapeChanged += new EventHandler(OnUndoListeners_RemnantShapeChanged_);
         RemnantShapeChanging += new EventHandler<ValueChangingEventArgs<string>>(OnUndoListeners_RemnantShapeChanging_);
         RemovedRailCut += new EventHandler(OnUndoListeners_RemovedRailCut_);
         RemovingRailCut += new CancelEventHandler(OnUndoListeners_RemovingRailCut_);
         SettingPostRailCutShape += new EventHandler<ValueChangingEventArgs<KeyValuePair<IList<double[]>, IList<IList<double[]>>>>>(OnUndoListeners_SettingPostRailCutShape_);
         SheetRotatedAntiClockwise += new EventHandler(OnUndoListeners_SheetRotatedAntiClockwise_);
         // Clockwise rotation is recorded by a lambda; the entry keeps whatever
         // _changedFromThisUndoValue holds at that moment, which ReverseChanges ignores for
         // rotations.
         SheetRotatedClockwise += new EventHandler(( a, b ) =>
         {
            if ( _suspendUndoListeners ) 
            { 
               return; 
            }
            AddToUndoList( ChangeType.RotateClockwise );
         });
         TextureIDChanged += new EventHandler(OnUndoListeners_TextureIDChanged_);
         TextureIDChanging += new EventHandler<ValueChangingEventArgs<int?>>(OnUndoListeners_TextureIDChanging_);
         ThicknessChanged += new EventHandler(OnUndoListeners_ThicknessChanged_);
         ThicknessChanging += new EventHandler<ValueChangingEventArgs<double>>(OnUndoListeners_ThicknessChanging_);
         WidthChanged += new EventHandler(OnUndoListeners_WidthChanged_);
         WidthChanging += new EventHandler<ValueChangingEventArgs<double>>(OnUndoListeners_WidthChanging_);
      }

      /// <summary>
      /// Setting _undoList to null makes AddToUndoList ignore later changes, and any suspension is
      /// lifted. Removal with new delegate instances works because delegates with the same target
      /// and method compare equal.
      /// </summary>
      internal void RemoveUndoListeners()
      {
         if( !HasUndoListeners() )
         {
            return;
         }
         _undoList = null;
         _suspendUndoListeners = false;
         AlreadyOutputtedChanged -= new EventHandler(OnUndoListeners_AlreadyOutputtedChanged_);
         CommitedToOutput -= new EventHandler(OnUndoListeners_CommitedToOutput);
         HeightChanged -= new EventHandler(OnUndoListeners_HeightChanged_);
         HeightChanging -= new EventHandler<ValueChangingEventArgs<double>>(OnUndoListeners_HeightChanging_);
         PostRailCutShapeSet -= new EventHandler(OnUndoListeners_PostRailCutShapeSet_);
         RemnantShapeChanged -= new EventHandler(OnUndoListeners_RemnantShapeChanged_);
         RemnantShapeChanging -= new EventHandler<ValueChangingEventArgs<string>>(OnUndoListeners_RemnantShapeChanging_);
         RemovedRailCut -= new EventHandler(OnUndoListeners_RemovedRailCut_);
         RemovingRailCut -= new CancelEventHandler(OnUndoListeners_RemovingRailCut_);
         SettingPostRailCutShape -= new EventHandler<ValueChangingEventArgs<KeyValuePair<IList<double[]>, IList<IList<double[]>>>>>(OnUndoListeners_SettingPostRailCutShape_);
         TextureIDChanged -= new EventHandler(OnUndoListeners_TextureIDChanged_);
         TextureIDChanging -= new EventHandler<ValueChangingEventArgs<int?>>(OnUndoListeners_TextureIDChanging_);
         ThicknessChanged -= new EventHandler(OnUndoListeners_ThicknessChanged_);
         ThicknessChanging -= new EventHandler<ValueChangingEventArgs<double>>(OnUndoListeners_ThicknessChanging_);
         WidthChanged -= new EventHandler(OnUndoListeners_WidthChanged_);
         WidthChanging -= new EventHandler<ValueChangingEventArgs<double>>(OnUndoListeners_WidthChanging_);
      }

      /// <summary>
      /// Starts a fresh list, dropping every entry, but only while undo handlers are attached.
      /// </summary>
      internal void ClearUndoList()
      {
         if( !HasUndoListeners() )
         {
            return;
         }
         _undoList = new List<UndoObj>();
      }

      /// <summary>
      /// Suspension is a single flag, not a counter: one UnsuspendUndoListeners call ends any
      /// number of SuspendUndoListeners calls.
      /// </summary>
      public void SuspendUndoListeners()
      {
         _suspendUndoListeners = true;
      }

      public void UnsuspendUndoListeners()
      {
         _suspendUndoListeners = false;
      }

      /// <summary>
      /// Only a change to true empties the list; a change back to false keeps it.
      /// </summary>
      private void OnUndoListeners_AlreadyOutputtedChanged_(object sender, EventArgs e)
      {
         if ( _suspendUndoListeners )
         { 
            return; 
         }
         if ( AlreadyOutputted )
         {
            ClearUndoList();
         }
      }

      private void OnUndoListeners_CommitedToOutput( object sender, EventArgs e )
      {
         if ( _suspendUndoListeners )
         { 
            return; 
         }
         ClearUndoList();
      }

      /// <summary>
      /// Runs before _height is written, so Height still returns the old value, which the following
      /// Changed handler records.
      /// </summary>
      private void OnUndoListeners_HeightChanging_(object sender, ValueChangingEventArgs<double> e )
      {
         if( _suspendUndoListeners )
         {
            return;
         }
         _changedFromThisUndoValue = Height;
      }

      private void OnUndoListeners_HeightChanged_(object sender, EventArgs e)
      {
         if ( _suspendUndoListeners ) 
         { 
            return; 
         }
         AddToUndoList( ChangeType.Height );
      }

      /// <summary>
      /// Saves the rail-cut outline string and the remnants list as one pair, so ReverseChanges for
      /// RemoveRailCut can put both back.
      /// </summary>
      private void OnUndoListeners_RemovingRailCut_(object sender, CancelEventArgs e )
      {
         if ( _suspendUndoListeners ) 
         { 
            return; 
         }
         _changedFromThisUndoValue = new KeyValuePair<string, IList<IList<double[]>>>( _postRailCutShape, 
            _potentialRemnants );
      }

      private void OnUndoListeners_RemovedRailCut_(object sender, EventArgs e)
      {
         if ( _suspendUndoListeners ) 
         { 
            return; 
         }
         AddToUndoList( ChangeType.RemoveRailCut );
      }

      private void OnUndoListeners_RemnantShapeChanging_(object sender, ValueChangingEventArgs<string> e )
      {
         if( _suspendUndoListeners )
         {
            return;
         }
         // The previous string is recorded as it is, null included, and undo writes it back
         // unchanged.
         _changedFromThisUndoValue = RemnantShape;
      }

      private void OnUndoListeners_RemnantShapeChanged_(object sender, EventArgs e)
      {
         if ( _suspendUndoListeners ) 
         { 
            return; 
         }
         AddToUndoList( ChangeType.RemnantShapeChange );
      }

      /// <summary>
      /// Records nothing; undoing AddRailCut needs no old value because ReverseChanges clears the
      /// rail cut.
      /// </summary>
      private void OnUndoListeners_SettingPostRailCutShape_(object sender, ValueChangingEventArgs<KeyValuePair<IList<double[]>, IList<IList<double[]>>>> e )
      {
      }

      private void OnUndoListeners_SheetRotatedAntiClockwise_(object sender, EventArgs e)
      {
         if ( _suspendUndoListeners ) 
         { 
            return; 
         }
         AddToUndoList( ChangeType.RotateCounterClockwise );
      }

      private void OnUndoListeners_PostRailCutShapeSet_(object sender, EventArgs e)
      {
         if ( _suspendUndoListeners ) 
         { 
            return; 
         }
         AddToUndoList( ChangeType.AddRailCut );
      }

      /// <summary>
      /// Captures the nullable getter, so a sheet without a texture records null and undo restores
      /// the no-texture state.
      /// </summary>
      private void OnUndoListeners_TextureIDChanging_(object sender, ValueChangingEventArgs<int?> e )
      {
         if( _suspendUndoListeners )
         {
            return;
         }
         _changedFromThisUndoValue = TextureID;
      }

      private void OnUndoListeners_TextureIDChanged_(object sender, EventArgs e)
      {
         if ( _suspendUndoListeners ) 
         { 
            return; 
         }
         AddToUndoList( ChangeType.TextureID );
      }

      private void OnUndoListeners_ThicknessChanging_(object sender, ValueChangingEventArgs<double> e )
      {
         if( _suspendUndoListeners )
         {
            return;
         }
         _changedFromThisUndoValue = Thickness;
      }

      private void OnUndoListeners_ThicknessChanged_(object sender, EventArgs e)
      {
         if ( _suspendUndoListeners ) 
         { 
            return; 
         }
         AddToUndoList( ChangeType.Thickness );
      }

      private void OnUndoListeners_WidthChanging_(object sender, ValueChangingEventArgs<double> e )
      {
         if( _suspendUndoListeners )
         {
            return;
         }
         _changedFromThisUndoValue = Width;
      }

      private void OnUndoListeners_WidthChanged_(object sender, EventArgs e)
      {
         if ( _suspendUndoListeners ) 
         { 
            return; 
         }
         AddToUndoList( ChangeType.Width );
      }

      /// <summary>
      /// Does nothing once handlers are detached. The entry takes the value parked by the matching
      /// Changing handler and resets it, so one captured value goes into one entry at most.
      /// </summary>
      private void AddToUndoList( ChangeType type )
      {
         if( _undoList == null )
         {
            return;
         }
         UndoObj o = new UndoObj( this );
         o.SetType( type );
         o.SetValue( _changedFromThisUndoValue );
         _changedFromThisUndoValue = null;
         _undoList.Add( o );
      }

      /// <summary>
      /// One undo step: the sheet it belongs to, the ChangeType, and the old value captured before
      /// the change.
      /// </summary>
      private sealed class UndoObj
      {
         private Material _sheet;
         private object _value;
         private Material.ChangeType _type;

         public UndoObj( Material sheet )
         {
            _sheet = sheet;
         }
         public Material.ChangeType Type
         {
            get => _type;
         }

         public void SetType( Material.ChangeType type )
         {
            _type = type;
         }

         public object Value
         {
            get => _value;
         }
         public void SetValue( object val )
         {
            _value = val;
         }

         /// <summary>
         /// Writes Material's private fields directly, bypassing setters and events. The stored
         /// value must fit the type: a boxed double for sizes, an int? for the texture, a string
         /// for the remnant shape and a pair of string and remnants list for RemoveRailCut;
         /// anything else throws at the cast.
         /// </summary>
         public void ReverseChanges()
         {
            switch( _type )
            {
               case ChangeType.AddSheet:
               case ChangeType.RemoveSheet:
                     throw new NotImplementedException();
               case ChangeType.TextureID:
                  int? texture = (int?)_value;
                  if( texture.HasValue )
                  {
                     _sheet._hasTextureId = true;
                     _sheet._textureID = texture.Value;
                  }
                  else
                  {
                     _sheet._hasTextureId = false;
                  }
                  break;
               case ChangeType.Height:
                  _sheet._height = (double)_value;
                  break;
               case ChangeType.Width:
                  _sheet._width = (double)_value;
                  break;
               case ChangeType.Thickness:
                  _sheet._thickness = (double)_value;
                  break;
               // Rotation entries restore nothing themselves; the size and outline entries
               // recorded with the rotation are undone by later DoUndo calls.
               case ChangeType.RotateClockwise:
                  break;
               case ChangeType.RotateCounterClockwise:
                  break;
               case ChangeType.RemnantShapeChange:
                  _sheet._remnantShape = (string)_value;
                  break;
               case ChangeType.RemoveRailCut:
                  KeyValuePair<string, IList<IList<double[]>>> pair = (KeyValuePair<string, 
                     IList<IList<double[]>>>)_value;
                  _sheet._postRailCutShape = pair.Key;
                  _sheet._potentialRemnants = pair.Value;
                  _sheet._hasRailCut = true;
                  break;
               // Undoing an added rail cut clears the rail cut entirely, whatever was stored
               // before SetPostRailCutShape.
               case ChangeType.AddRailCut:
                  _sheet._postRailCutShape = null;
                  _sheet._potentialRemnants = null;
                  _sheet._hasRailCut = false;
                  break;
               case ChangeType.AlreadyOutput:
               case ChangeType.CommitedToOutput:
                  throw new NotImplementedException();
            }
         }
      }

      /// <summary>
      /// Scans the first two values of every point; an empty list leaves the minima at positive
      /// infinity and the maxima at negative infinity, and a point with fewer than two values
      /// throws.
      /// </summary>
      private static void GetBoundingBoxOfShape( IList<double[]> points,
                                                out double xmin,
                                                out double ymin,
                                                out double xmax,
                                                out double ymax )
      {
         xmin = double.PositiveInfinity;
         ymin = double.PositiveInfinity;
         xmax = double.NegativeInfinity;
         ymax = double.NegativeInfinity;
         foreach( double[] l in points )
         {
            if ( l[ 0 ] < xmin )
            {
               xmin = l[ 0 ];
            }
            if ( l[ 0 ] > xmax )
            {
               xmax = l[ 0 ];
            }
            if ( l[ 1 ] < ymin )
            {
               ymin = l[ 1 ];
            }
            if ( l[ 1 ] > ymax )
            {
               ymax = l[ 1 ];
            }
         }
      }

      /// <summary>
      /// Returns a new list: when correctOrientation is set and IsOnCorner is true, the points are
      /// negated, and Shift then moves the result so its smallest x and y are 0. The input list and
      /// its arrays are left as they were.
      /// </summary>
      internal static IList<double[]> Normalize( IList<double[]> shape, bool correctOrientation )
      {
         if( correctOrientation && IsOnCorner( shape ) )
         {
            shape = Rotate180( shape );
         }
         return Shift( shape );
      }

      /// <summary>
      /// Exact comparison with a library row, field by field, doubles included, so the smallest
      /// rounding difference counts. A sheet without a texture compares as texture 0.
      /// </summary>
      internal bool IsParamEqual( ToolShopDataSet.MaterialLibraryRow mat )
      {
         if ( mat.MaterialName != Name )
         {
            return false;
         }
         if ( mat.MaterialThickness != Thickness )
         {
            return false;
         }
         if ( mat.MaterialHeight != Height )
         {
            return false;
         }
         if ( mat.MaterialWidth != Width )
         {
            return false;
         }
         if ( mat.Remnant != IsRemnant )
         {
            return false;
         }
         if ( mat.RemnantShape != RemnantShape )
         {
            return false;
         }
         if( mat.TextureID != (TextureID.HasValue ? TextureID.Value : 0) )
         {
            return false;
         }
         return true;
      }

      /// <summary>
      /// Points are cloned first, so the caller's arrays stay unchanged; e.g. (3,4), (5,4), (5,7)
      /// become (0,0), (2,0), (2,3).
      /// </summary>
      private static IList<double[]> Shift( IList<double[]> points )
      {
         List< double[] > l = new List<double[]>();

         foreach( double[] p in points )
         {
            l.Add( (double[])p.Clone() );
         }
         double xmin = double.PositiveInfinity;
         double ymin = double.PositiveInfinity;
         foreach( double[] p in l )
         {
            if ( p[0] < xmin )
            {
               xmin = p[0];
            }
            if ( p[1] < ymin )
            {
               ymin = p[1];
            }
         }
         foreach( double[] p in l )
         {
            p[0] = p[0] - xmin;
            p[1] = p[1] - ymin;
         }

         return l;
      }
      /// <summary>
      /// Negating both coordinates turns the shape half a turn about the origin; Normalize then
      /// shifts it back to 0.
      /// </summary>
      private static IList<double[]> Rotate180( IList<double[]> points )
      {
         List< double[] > l = new List<double[]>();
         foreach( double[] p in points )
         {
            double[] newPt = (double[])p.Clone();
            newPt[0] = -newPt[0];
            newPt[1] = -newPt[1];
            l.Add( newPt );
         }
         return l;
      }
      /// <summary>
      /// Maps (x, y) to (-y, x), then subtracts the smallest new x so no point lies left of 0; that
      /// minimum starts at 0, so a shape already on the positive side is not moved. E.g. (0,0),
      /// (0,2), (4,2), (4,0) become (0,0), (-2,0), (-2,4), (0,4), then (2,0), (0,0), (0,4), (2,4).
      /// </summary>
      private static IList<double[]> Rotate90CCW( IList<double[]> points )
      {
         List< double[] > l = new List<double[]>();
         double xmin = 0;
         foreach( double[] p in points )
         {
            double[] newPt = new double[2];
            newPt[0] = -p[1];
            if ( newPt[0] < xmin )
            {
               xmin = newPt[0];
            }
            newPt[1] = p[0];
            l.Add( newPt );
         }
         foreach( double[] l1 in l )
         {
            l1[0] -= xmin;
         }
         return l;
      }
      /// <summary>
      /// Maps (x, y) to (y, -x); the variable named xmin tracks the smallest new y, which is
      /// subtracted so no point lies below 0. E.g. (0,0), (0,2), (4,2), (4,0) become (0,0), (2,0),
      /// (2,-4), (0,-4), then (0,4), (2,4), (2,0), (0,0).
      /// </summary>
      private static IList<double[]> Rotate90CW( IList<double[]> points )
      {
         List< double[] > l = new List<double[]>();
         double xmin = 0;
         foreach( double[] p in points )
         {
            double[] newPt = new double[2];
            newPt[0] = p[1];
            newPt[1] = -p[0];
            if ( newPt[1] < xmin )
            {
               xmin = newPt[1];
            }
            l.Add( newPt );
         }
         foreach( double[] l1 in l )
         {
            l1[1] -= xmin;
         }
         return l;
      }

      /// <summary>
      /// True when a point equal to the bounding box's top-right corner has a neighbour equal to
      /// the bottom-right corner, wrapping at both ends, so that one edge covers the right side
      /// from top to bottom. Comparisons are exact. E.g. (0,0), (0,2), (4,2), (4,0) gives true
      /// because (4,2) is followed by (4,0); an empty list gives false.
      /// </summary>
      private static bool IsOnCorner( IList<double[]> points )
      {
         double xmin;
         double ymin;
         double xmax;
         double ymax;
         GetBoundingBoxOfShape( points, out xmin, out ymin, out xmax, out ymax );
         for( int i = 0; i < points.Count; i++ )
         {
            double[] p1 = points[ i ];
            if( p1[ 0 ] == xmax && p1[ 1 ] == ymax )
            {
               if ( i > 0 )
               {
                  double[] p0 = points[ i - 1 ];
                  if ( p0[ 0 ] == xmax && p0[ 1 ] == ymin )
                  {
                     return true;
                  }
               }
               else
               {
                  double[] p0 = points[ points.Count- 1 ];
                  if ( p0[ 0 ] == xmax && p0[ 1 ] == ymin )
                  {
                     return true;
                  }
               }
               if ( i < points.Count - 1 )
               {
                  double[] p0 = points[ i + 1 ];
                  if ( p0[ 0 ] == xmax && p0[ 1 ] == ymin )
                  {
                     return true;
                  }
               }
               else
               {
                  double[] p0 = points[ 0 ];
                  if ( p0[ 0 ] == xmax && p0[ 1 ] == ymin )
                  {
                     return true;
                  }
               }
            }
         }
         return false;
      }

      #endregion ---------------------------------------------------------------------------------


      #region IDisposable Members

      /// <summary>
      /// An explicit implementation, reached only through an IDisposable reference; it detaches the
      /// undo handlers and drops the undo list.
      /// </summary>
      void IDisposable.Dispose( )
      {
         RemoveUndoListeners();
      }

      #endregion


      #region ISerializable Members

      /// <summary>
      /// Runs before serializing: each potential remnant outline is copied into an ArrayList, since
      /// _potentialRemnants itself is NonSerialized. A null or empty list leaves the form null.
      /// </summary>
      [OnSerializing]
      private void PopulateSerializableForms( StreamingContext c )
      {
         _potentialRemnantsSerializableForm = null;
         if( _potentialRemnants != null && _potentialRemnants.Count > 0 )
         {
            _potentialRemnantsSerializableForm = new ArrayList();
            foreach( IList<double[]> list in _potentialRemnants )
            {
               // The cast to ICollection needs each outline list to implement it, as
               // List<double[]> does.
               _potentialRemnantsSerializableForm.Add( new ArrayList( (ICollection)list ) );
            }
         }
      }

      /// <summary>
      /// Runs after deserializing and rebuilds _potentialRemnants, since its initializer did not
      /// run; entries that are not ArrayLists and items that are not double arrays are skipped.
      /// </summary>
      [OnDeserialized]
      private void PopulateFromSerializableForms( StreamingContext c )
      {
         _potentialRemnants = new List<IList<double[]>>();
         if( _potentialRemnantsSerializableForm != null )
         {
            foreach( object l in _potentialRemnantsSerializableForm )
            {
               ArrayList al = l as ArrayList;
               if ( al == null )
               {
                  continue;
               }
               List< double[] > ar = new List<double[]>();
               foreach( object item in al )
               {
                  double[] d = item as double[];
                  if( d != null )
                  {
                     ar.Add( d );
                  }
               }
               // Outlines with fewer than three points are dropped, the same minimum GetSheetShape
               // applies.
               if( ar.Count > 2  )
               {
                  _potentialRemnants.Add( ar );
               }
            }
            _potentialRemnantsSerializableForm = null;
         }
         // The NonSerialized _undoList comes back null, so the undo handlers are attached again
         // here with an empty list.
         SetUpUndoListeners();
      }

      #endregion

   }
}
