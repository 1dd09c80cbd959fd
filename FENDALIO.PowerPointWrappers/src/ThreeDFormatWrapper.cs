/*
 * Wraps a PowerPoint ThreeDFormat COM object so callers can rotate, extrude, bevel, light and
 * color a shape in 3D through a pooled wrapper. Instances come only from CreateWrapper, which
 * reuses a pooled instance when the pool yields one and otherwise constructs a new one. Members
 * forward to the COM object on every access with no caching. Rotation changes either absolutely
 * through the Rotation properties or relatively through the Increment methods. Presets are applied
 * through Set methods whose matching properties are read-only, and each read of a color member
 * returns a new pooled wrapper.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Core;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// Pooled wrapper exposing 3D formatting of a shape or text frame.
    /// </summary>
    public class ThreeDFormatWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.ThreeDFormat>
    {
        /// <summary>
        /// Reuses a pooled instance when one is available, so the constructor runs only when the
        /// pool has nothing usable.
        /// </summary>
        public static ThreeDFormatWrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.ThreeDFormat wrappedObject)
        {
            // An empty result and an instance of another type both become null through the as cast
            // and are handled by constructing a new wrapper.
            ThreeDFormatWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(ThreeDFormatWrapper)) as ThreeDFormatWrapper;
            if (wrapper != null)
            {
                // Hands the new COM object to the recycled instance; the constructor path does the
                // same through base(wrappedObject).
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ThreeDFormatWrapper(wrappedObject);
            }

            return wrapper;

        }

        /// <summary>
        /// Private, so CreateWrapper is the only way to get an instance and pooling cannot be
        /// bypassed.
        /// </summary>
        private ThreeDFormatWrapper(Microsoft.Office.Interop.PowerPoint.ThreeDFormat wrappedObject)
            : base(wrappedObject)
        {

        }

        /// <summary>
        /// Each increment is added to the current rotation instead of replacing it. The X, Y and Z
        /// methods map to their interop calls of the same name.
        /// </summary>
        public void IncrementRotationX(float Increment)
        {
            // Relative change: with RotationX at 10, IncrementRotationX(20) leaves it at 30,
            // whereas setting RotationX to 20 would leave 20.
            this.WrappedObject.IncrementRotationX(Increment);
        }

        public void IncrementRotationY(float Increment)
        {
            this.WrappedObject.IncrementRotationY(Increment);
        }

        public void IncrementRotationZ(float Increment)
        {
            // Adds to the current RotationZ; with RotationZ at 30, an increment of 15 gives 45.
            this.WrappedObject.IncrementRotationZ(Increment);
        }

        /// <summary>
        /// Maps to the interop horizontal rotation increment; the method name is kept as declared.
        /// </summary>
        public void IncremenHorizontaltRotation(float Increment)
        {
            this.WrappedObject.IncrementRotationHorizontal(Increment);
        }

        public void IncrementVerticalRotation(float Increment)
        {
            // Vertical counterpart of IncremenHorizontaltRotation; it forwards to the interop
            // IncrementRotationVertical.
            this.WrappedObject.IncrementRotationVertical(Increment);
        }

        private void ResetRotation()
        {

        } 

        /// <summary>
        /// Applies a whole preset. The read-only preset properties below return what is currently
        /// applied.
        /// </summary>
        public void SetThreeDFormat(MsoPresetThreeDFormat PresetThreeDFormat)
        {
            this.WrappedObject.SetThreeDFormat(PresetThreeDFormat);
        }

        public void SetExtrusionDirection(MsoPresetExtrusionDirection PresetExtrusionDirection)
        {
            // This is the only way to change PresetExtrusionDirection, because that property has
            // no setter.
            this.WrappedObject.SetExtrusionDirection(PresetExtrusionDirection);
        }

        public void SetPresetCamera(MsoPresetCamera PresetCamera)
        {
            // This is the only way to change PresetCamera, because that property has no setter.
            this.WrappedObject.SetPresetCamera(PresetCamera);
        }

        /// <summary>
        /// Passes MsoExtrusionColorType through unchanged, with no conversion to a wrapper enum.
        /// </summary>
        public MsoExtrusionColorType ExtrusionColorType
        {
            get { return this.WrappedObject.ExtrusionColorType; }
            set { this.WrappedObject.ExtrusionColorType = value; }
        }

        /// <summary>
        /// Casts between the wrapper TriState and MsoTriState by numeric value in both directions,
        /// so the two enums must keep matching values.
        /// </summary>
        public TriState Perspective
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)this.WrappedObject.Perspective; }
            set { this.WrappedObject.Perspective = (Microsoft.Office.Core.MsoTriState)value; }
        }

        /// <summary>
        /// Read-only; change the direction through SetExtrusionDirection.
        /// </summary>
        public MsoPresetExtrusionDirection PresetExtrusionDirection
        {
            get { return this.WrappedObject.PresetExtrusionDirection; }
        }

        /// <summary>
        /// Unlike the extrusion direction and camera presets, the lighting direction and softness
        /// can be set directly.
        /// </summary>
        public MsoPresetLightingDirection PresetLightingDirection
        {
            get { return this.WrappedObject.PresetLightingDirection; }
            set { this.WrappedObject.PresetLightingDirection = value; }
        }

        public MsoPresetLightingSoftness PresetLightingSoftness
        {
            get { return this.WrappedObject.PresetLightingSoftness; }
            set { this.WrappedObject.PresetLightingSoftness = value; }
        }

        /// <summary>
        /// Read-only; set it through SetThreeDFormat.
        /// </summary>
        public MsoPresetThreeDFormat PresetThreeDFormat
        {
            get { return this.WrappedObject.PresetThreeDFormat; }
        }

        /// <summary>
        /// Uses the same numeric TriState cast as Perspective.
        /// </summary>
        public TriState Visible
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)this.WrappedObject.Visible; }
            set { this.WrappedObject.Visible = (Microsoft.Office.Core.MsoTriState)value; }
        }

        /// <summary>
        /// Read-only; set it through SetPresetCamera.
        /// </summary>
        public MsoPresetCamera PresetCamera
        {
            get { return this.WrappedObject.PresetCamera; }
        }

        /// <summary>
        /// Absolute rotation; IncrementRotationZ adds to this same value instead of replacing it.
        /// </summary>
        public float RotationZ
        {
            get { return this.WrappedObject.RotationZ; }
            set { this.WrappedObject.RotationZ = value; }
        }

        public float FieldOfView
        {
            get { return this.WrappedObject.FieldOfView; }
            set { this.WrappedObject.FieldOfView = value; }
        }

        /// <summary>
        /// Top and bottom bevels forward to separate interop properties, each with its own inset,
        /// depth and type.
        /// </summary>
        public float BevelTopInset
        {
            get { return this.WrappedObject.BevelTopInset; }
            set { this.WrappedObject.BevelTopInset = value; }
        }

        public float BevelTopDepth
        {
            get { return this.WrappedObject.BevelTopDepth; }
            set { this.WrappedObject.BevelTopDepth = value; }
        }

        public MsoBevelType BevelTopType
        {
            get { return this.WrappedObject.BevelTopType; }
            set { this.WrappedObject.BevelTopType = value; }
        }

        public MsoBevelType BevelBottomType
        {
            get { return this.WrappedObject.BevelBottomType; }
            set { this.WrappedObject.BevelBottomType = value; }
        }

        public float BevelBottomInset
        {
            get { return this.WrappedObject.BevelBottomInset; }
            set { this.WrappedObject.BevelBottomInset = value; }
        }

        public float BevelBottomDepth
        {
            get { return this.WrappedObject.BevelBottomDepth; }
            set { this.WrappedObject.BevelBottomDepth = value; }
        }

        /// <summary>
        /// Forwarded unchanged, with no unit conversion, unlike the inch margins of
        /// TextFrame2Wrapper.
        /// </summary>
        public float Depth
        {
            get { return this.WrappedObject.Depth; }
            set { this.WrappedObject.Depth = value; }
        }

        /// <summary>
        /// Each read returns a new pooled color wrapper, which the caller disposes.
        /// </summary>
        public ColorFormatWrapper ExtrusionColor { get { return ColorFormatWrapper.CreateWrapper(this.WrappedObject.ExtrusionColor); } }

        /// <summary>
        /// Works together with ContourColor below, which is read through its own pooled color
        /// wrapper.
        /// </summary>
        public float ContourWidth
        {
            get { return this.WrappedObject.ContourWidth; }
            set { this.WrappedObject.ContourWidth = value; }
        }

        /// <summary>
        /// Each read returns a new pooled color wrapper, which the caller disposes.
        /// </summary>
        public ColorFormatWrapper ContourColor { get { return ColorFormatWrapper.CreateWrapper(this.WrappedObject.ContourColor); } }

        /// <summary>
        /// The material and lighting presets can be set directly, unlike PresetThreeDFormat, which
        /// changes only through SetThreeDFormat.
        /// </summary>
        public MsoPresetMaterial PresetMaterial
        {
            get { return this.WrappedObject.PresetMaterial; }
            set { this.WrappedObject.PresetMaterial = value; }
        }

        public MsoLightRigType PresetLighting
        {
            get { return this.WrappedObject.PresetLighting; }
            set { this.WrappedObject.PresetLighting = value; }
        }

        public float LightAngle
        {
            get { return this.WrappedObject.LightAngle; }
            set { this.WrappedObject.LightAngle = value; }
        }

        /// <summary>
        /// Absolute X rotation, which IncrementRotationX adds to; RotationY works the same way with
        /// IncrementRotationY.
        /// </summary>
        public float RotationX
        {
            get { return this.WrappedObject.RotationX; }
            set { this.WrappedObject.RotationX = value; }
        }

        public float RotationY
        {
            get { return this.WrappedObject.RotationY; }
            set { this.WrappedObject.RotationY = value; }
        }

        /// <summary>
        /// Passes straight through to the interop Z property with no conversion.
        /// </summary>
        public float Z
        {
            get { return this.WrappedObject.Z; }
            set { this.WrappedObject.Z = value; }
        }

        /// <summary>
        /// Returns the raw MsoTriState, unlike Perspective and Visible, which convert to the
        /// wrapper TriState.
        /// </summary>
        public Microsoft.Office.Core.MsoTriState ProjectText
        {
            get { return this.WrappedObject.ProjectText; }
            set { this.WrappedObject.ProjectText = value; }
        }
    }
}
