/*
 * A base view model for whiteboard elements whose settable properties raise PropertyChanged under
 * their own names. Position, size, angle and layer are plain backing fields, while reflection and
 * shadow are kept as model objects that are created, kept or dropped according to the enum value
 * set. Setting the appearance, disappearance or action animation also sets Animation, so Animation
 * follows the last of these three assigned. A FixedLayer change is reported to the injected
 * RedoUndoService, except when the layer is still unset. Clone makes a deep copy by a shallow copy
 * followed by a JSON round trip with type names and the custom contract resolver.
 */
using GalaSoft.MvvmLight;
using Cynebex.Data.Model;
using Cynebex.Whiteboard;
using Cynebex.Whiteboard.Service;
using Cynebex.Whiteboard.WorkArounds;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Cynebex.Whiteboard.ViewModel
{
    public class ElementViewModelBase : ObservableObject, IElementViewModelBase, ISoftDelete
    {
        /// <summary>
        /// Each new instance starts with its own GUID string, and Clone replaces it so a copy never
        /// keeps the source's ID.
        /// </summary>
        public String ID { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// Used only by Clone. TypeNameHandling.All writes $type entries, so DeserializeObject can
        /// rebuild the concrete subclass instead of a JObject. The resolver trims WPF path segments
        /// and drops RelayCommand properties.
        /// </summary>
        private static readonly JsonSerializerSettings setting = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All, ContractResolver = new JsonContractResolver() };
        public string PropertyJson { get; set; }
        public string PropertyType { get; set; }
        public IPropertyVisualBase PropertyVisualBase { get; set; }
        private String _displayName;

        /// <summary>
        /// Because of JsonIgnore, the JSON round trip in Clone does not carry this value over to
        /// the copy.
        /// </summary>
        [JsonIgnore]
        public virtual string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }

        private DateTime _selectionTime;
        /// <summary>
        /// This attribute applies to SelectionTime below; the blank line does not detach it.
        /// </summary>
        [JsonIgnore]

        public virtual DateTime SelectionTime
        {
            get
            {
                return _selectionTime;
            }
            set
            {
                _selectionTime = value;
                RaisePropertyChanged("SelectionTime");
            }
        }

        /// <summary>
        /// Null means no reflection; the getter reports None both for null and for a model whose
        /// Type is None.
        /// </summary>
        private ReflectionModel _reflection = null;
        public ReflectionType Reflection
        {
            set
            {
                // None drops the model entirely. Any other value builds a model on first use, or
                // else keeps the same instance and changes only its Type.
                if (value == ReflectionType.None)
                {
                    _reflection = null;
                }
                else
                {
                    if (_reflection == null)
                    {
                        _reflection = new ReflectionModel(value);
                    }
                    else
                    {
                        _reflection.Type = value;
                    }
                }
                RaisePropertyChanged("Reflection");
            }
            get
            {
                // Only this enum is serialized, not the private model, so a clone gets a new
                // ReflectionModel built from the type alone.
                return _reflection == null || _reflection.Type == ReflectionType.None ? ReflectionType.None : _reflection.Type;
            }
        }

        /// <summary>
        /// Follows the same null-means-None pattern as _reflection; a clone gets a new ShadowModel
        /// built from the serialized ShadowType.
        /// </summary>
        private ShadowModel _shadow = null;
        public ShadowType Shadow
        {
            set
            {
                // None discards the model. Any other value either creates it or updates only the
                // Type of the existing instance.
                if (value == ShadowType.None)
                {
                    _shadow = null;
                }
                else
                {
                    if (_shadow == null)
                    {
                        _shadow = new ShadowModel(value);
                    }
                    else
                    {
                        _shadow.Type = value;
                    }
                }
                RaisePropertyChanged("Shadow");
            }
            get
            {
                return _shadow == null || _shadow.Type == ShadowType.None ? ShadowType.None : _shadow.Type;
            }
        }

        private double _left = 0d;
        public double FixedLeft
        {
            get
            {
                return _left;
            }
            set
            {
                _left = value;
                RaisePropertyChanged("FixedLeft");
            }
        }

        private double _top = 0d;
        public double FixedTop
        {
            get
            {
                return _top;
            }
            set
            {
                _top = value;
                RaisePropertyChanged("FixedTop");
            }
        }

        private int _fixedAngle = 0;
        public int FixedAngle
        {
            get
            {
                return _fixedAngle;
            }
            set
            {
                _fixedAngle = value;
                RaisePropertyChanged("FixedAngle");
            }
        }

        private double _width = 100d;
        public double FixedWidth
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
                RaisePropertyChanged("FixedWidth");
            }
        }

        protected double _minHeight = 20d;
        public double MinHeight
        {
            get
            {
                return _minHeight;
            }
            set
            {
                _minHeight = value;
                RaisePropertyChanged("MinHeight");
            }
        }
        protected double _minWidth = 20d;

        public double MinWidth
        {
            get
            {
                return _minWidth;
            }
            set
            {
                _minWidth = value;
                RaisePropertyChanged("MinWidth");
            }
        }

        private double _height = 100d;
        public double FixedHeight
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
                RaisePropertyChanged("FixedHeight");
            }
        }

        private int _rotation = 0;
        public int Rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                _rotation = value;
                RaisePropertyChanged("Rotation");
            }
        }

        public virtual ElementType Type
        {
            get;set;
        }
        public virtual ToolType ToolType
        {
            get;
            set;
        }

        private double _opacity = 100d;
        public double Opacity
        {
            get
            {
                return _opacity;
            }
            set
            {
                _opacity = value;
                RaisePropertyChanged("Opacity");
            }
        }

        /// <summary>
        /// Null is the starting state, and Clone resets the copy to null whatever this element
        /// holds.
        /// </summary>
        private bool? _isDelete = null;
        public virtual bool? IsDelete
        {
            get
            {
                return _isDelete;
            }
            set
            {
                _isDelete = value;
                RaisePropertyChanged("IsDelete");
            }
        }


        private bool _isVisible = true;
        public virtual bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }

        private bool _isEditting = true;

        public virtual bool IsEditting
        {
            get
            {
                return _isEditting;
            }
            set
            {
                _isEditting = value;
                RaisePropertyChanged("IsEditting");
            }
        }

        private bool _isPathDrawing = false;

        public virtual bool IsPathDrawing
        {
            get
            {
                return _isPathDrawing;
            }
            set
            {
                _isPathDrawing = value;
                RaisePropertyChanged("IsPathDrawing");
            }
        }

        private int _copyX = 1;
        public int CopyX
        {
            get
            {
                return _copyX;
            }
            set
            {
                _copyX = value;
                RaisePropertyChanged("CopyX");
            }
        }

        private int _copyY = 1;
        public int CopyY
        {
            get
            {
                return _copyY;
            }
            set
            {
                _copyY = value;
                RaisePropertyChanged("CopyY");
            }
        }

        /// <summary>
        /// -1 marks a layer that has never been set; it is the value a freshly built or
        /// deserialized element has.
        /// </summary>
        private int _fixedLayer = -1;
        public int FixedLayer
        {
            get
            {
                return _fixedLayer;
            }
            set
            {
                // The first assignment from -1 is not recorded. For example, with the layer at 3,
                // setting 5 passes 5 to the service while the field still holds 3. If no service
                // is assigned, nothing is recorded. Setting -1 is recorded, but the next
                // assignment after it is not.
                if (_fixedLayer!=-1)
                    RedoUndoService?.AddProperty(new List<ElementViewModelBase>() { this }, this.GetType().GetProperty("FixedLayer"), value);
                _fixedLayer = value;
                RaisePropertyChanged("FixedLayer");
            }

        }
        /// <summary>
        /// Looked up once and shared, and it matches the PropertyInfo parameter that
        /// IRedoUndoService.AddProperty takes.
        /// </summary>
        public static readonly PropertyInfo IsDeletePropertyInfo = typeof(ElementViewModelBase).GetProperty("IsDelete");


        /// <summary>
        /// Holds whichever animation part was assigned last through the three setters below. It is
        /// not serialized, so after Clone it holds what the last of those setters to run during
        /// deserialization left there.
        /// </summary>
        [JsonIgnore]
        public virtual AnimationPart Animation
        {
            get
            {
                return _Animation;
            }
            set
            {
                _Animation = value;
                RaisePropertyChanged("Animation");
            }
        }

        private AnimationPart _Animation = null;

        private AnimationPart _disAppearanceAnimation = null;
        public AnimationPart DisAppearanceAnimation
        {
            get
            {
                return _disAppearanceAnimation;
            }
            set
            {
                _disAppearanceAnimation = value;
                RaisePropertyChanged("DisAppearanceAnimation");
                // Assigning null here also clears Animation, even if the appearance or action part
                // is still set.
                Animation = _disAppearanceAnimation;
            }
        }

        private AnimationPart _appearanceAnimation = null;
        public AnimationPart AppearanceAnimation
        {
            get
            {

                return _appearanceAnimation;
            }

            set
            {
                _appearanceAnimation = value;
                RaisePropertyChanged("AppearanceAnimation");
                Animation = _appearanceAnimation;
            }
        }
     
        private AnimationPart _actionAnimation = null;
        public AnimationPart ActionAnimation
        {
            get
            {
                return _actionAnimation;
            }

            set
            {
                _actionAnimation = value;
                RaisePropertyChanged("ActionAnimation");
                Animation = _actionAnimation;
            }
        }

        /// <summary>
        /// Not tied to Animation or to the three parts; it changes only when assigned directly.
        /// </summary>
        private AnimationPart _currentAnimationPart = null;
        public AnimationPart CurrentAnimationPart
        {
            get
            {
                return _currentAnimationPart;
            }
            set
            {
                _currentAnimationPart = value;
                RaisePropertyChanged("CurrentAnimationPart");
            }
        }
        public string Source
        {
            get;set;
        }

        /// <summary>
        /// Created on first read and reused afterward. It is excluded from JSON both by JsonIgnore
        /// and by the resolver's RelayCommand filter.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand<object> _triggerAnimationCommand;
        [JsonIgnore]
        public GalaSoft.MvvmLight.Command.RelayCommand<object> TriggerAnimationCommand
        {
            get
            {
                if (_triggerAnimationCommand == null)
                    _triggerAnimationCommand = new GalaSoft.MvvmLight.Command.RelayCommand<object>(TriggerAnimation);
                return _triggerAnimationCommand;
            }
        }

        /// <summary>
        /// Not serialized, so a clone starts at 0.
        /// </summary>
        [JsonIgnore]
        public int AnimationTargetIndex { get; set; }
        private void TriggerAnimation(object obj)
        {

        }

        /// <summary>
        /// Not serialized, so unless a subclass override says otherwise, a clone reads false.
        /// </summary>
        [JsonIgnore]
        public virtual bool KeepAspectRatio
        {
            get;set;
        }

        /// <summary>
        /// Created lazily, and every execution is routed to the virtual HandleBarCommand with the
        /// command parameter.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand<object> _BarCommand;
        [JsonIgnore]
        public GalaSoft.MvvmLight.Command.RelayCommand<object> BarCommand
        {
            get
            {
                if (_BarCommand == null)
                    _BarCommand = new GalaSoft.MvvmLight.Command.RelayCommand<object>(HandleBarCommand);
                return _BarCommand;
            }
        }

        private object _BarCommandParameter;
        public object BarCommandParameter
        {
            get
            {
                return _BarCommandParameter;
            }
            set
            {
                _BarCommandParameter = value;
                RaisePropertyChanged("BarCommandParameter");
            }
        }


        /// <summary>
        /// Unlike Clone, this uses Json.NET's default settings. The output has no $type entries and
        /// no JsonContractResolver filtering, so only the JsonIgnore attributes limit what is
        /// written.
        /// </summary>
        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
        /// <summary>
        /// Hook for subclasses to act on BarCommand; the base version does nothing.
        /// </summary>
        protected virtual void HandleBarCommand(object obj)
        {

        }

        /// <summary>
        /// Not serialized, so a clone comes back with no service, and FixedLayer changes on it are
        /// not recorded until one is assigned.
        /// </summary>
        [JsonIgnore]
        public IRedoUndoService RedoUndoService { get; set; }
        public double OriginalWidth { get; set; }
        public double OriginalHeight { get; set; }

        /// <summary>
        /// Builds an independent copy in two stages. MemberwiseClone gives a copy whose IsDelete
        /// and ID can be changed without touching this element. Serializing and deserializing that
        /// copy then builds a fresh object graph of the same runtime type. Members marked
        /// JsonIgnore, such as DisplayName, Animation and RedoUndoService, fall back to their
        /// defaults on the result.
        /// </summary>
        public object Clone()
        {
            //do shallow copy first
            var result=this.MemberwiseClone() as ElementViewModelBase;
            //using json to clone it
            result.IsDelete = null;
            // These are set before serializing so the new ID and the reset IsDelete are written
            // into the JSON and reach the returned object.
            result.ID = Guid.NewGuid().ToString();
            var s = JsonConvert.SerializeObject(result, setting);
            // The root $type entry decides the concrete type created. The result is typed object,
            // so callers must cast it.
            return JsonConvert.DeserializeObject(s, setting);
        }
    }
}
