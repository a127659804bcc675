/*
 * A scene item that wraps a nested scene together with its clip path, effect list, rotation,
 * horizontal and vertical flips, bounding rect, and visibility and lock flags. It can also act as
 * a mask, with IsMask set and MaskedScene holding a second scene. Every property stores its value
 * unchanged and checks nothing, so all the flags start false and a new layer is not visible until
 * Visible is set.
 */
namespace Quaratia.Axvg.Graphics {
    public class Layer : SceneItem {
        private Scene scene = default;
        private Path clip = default;
        private Effect[] effects = default;
        /// <summary>
        /// Rotation is stored as given, and neither its unit nor its range is fixed here.
        /// </summary>
        private double rotation = default;
        private bool flippedHorizontal = default;
        private bool flippedVertical = default;
        private bool visible = default;
        private Rect rect = default;
        private bool isMask = default;
        private Scene maskedScene = default;
        private bool isLocked = default;

        public Scene Scene {
            get => scene;
            set { scene = value; }
        }

        public Path Clip {
            get => clip;
            set { clip = value; }
        }

        public Effect[] Effects {
            get => effects;
            set { effects = value; }
        }

        public double Rotation {
            get => rotation;
            set { rotation = value; }
        }

        public bool FlippedHorizontal {
            get => flippedHorizontal;
            set { flippedHorizontal = value; }
        }

        public bool FlippedVertical {
            get => flippedVertical;
            set { flippedVertical = value; }
        }

        public bool Visible {
            get => visible;
            set { visible = value; }
        }

        public Rect Rect {
            get => rect;
            set { rect = value; }
        }

        public bool IsMask {
            get => isMask;
            set { isMask = value; }
        }

        public Scene MaskedScene {
            get => maskedScene;
            set { maskedScene = value; }
        }

        public bool IsLocked {
            get => isLocked;
            set { isLocked = value; }
        }
    }
}
