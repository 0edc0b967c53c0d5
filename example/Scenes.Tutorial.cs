/*
 * Builds the tutorial's objects for the "Main" scene. TutorialParts adds the touch and back-button
 * controllers only where the scene has none, then a canvas with a hidden map screen and an
 * inactive full-screen cloud disabler. TutorialScene puts the controller on the location's root
 * and places the man with his voice, the inactive cloud, three stages in play order and two
 * objects tied to a stage. Each stage gets its own trigger with a collider and three inactive
 * arrows under it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization.Editor;

namespace Example
{
    public static partial class Scenes
    {
        // The tutorial's screens in "Main": the map screen, the cloud's full-screen catcher, back.
        static partial void TutorialParts(GameObject controllers, GameObject ui)
        {
            // Need searches every root, inactive objects included, so a controller that another
            // part placed earlier is reused rather than doubled.
            Need<TouchBehaviour>(controllers);
            Need<BackButtonBehaviour>(controllers);
            var canvas = Go("TutorialCanvas", ui.transform).AddComponent<Canvas>();
            // The map is made inactive before its component is added, so the component's Awake
            // waits until the map is first shown, by which time the fields below are set.
            var mapGo = UiGo("TutorialSceneMapScreen", canvas.transform);
            mapGo.SetActive(false);
            var map = mapGo.AddComponent<TutorialSceneMapScreen>();
            map.noTrashParent = canvas.transform;
            map.bg = Add<Image>("MapBg", map.transform);
            map.icon = Add<Image>("MapIcon", map.transform);
            map.animator = map.gameObject.AddComponent<Animator>();
            var first = Go("FirstContainer", map.transform);
            // Only the first container's button calls Click; the close and second-click buttons
            // both go to SecondClick through MapButton.
            first.AddComponent<Button>().onClick.AddListener(map.Click);
            var second = Go("SecondContainer", map.transform);
            var circle = Go("Circle", second.transform).transform;
            // These fields are handed to Set by name instead of being assigned. Blank loads each
            // sprite from Resources under "blank/", giving null where no such sprite exists.
            Set(map, "_modeStageSprite", new[] { Blank("mode_man"), Blank("mode_map") });
            Set(map, "_firstContainer", first);
            Set(map, "_secondContainer", second);
            Set(map, "_circleContainer", circle);
            Set(map, "_closeButton", MapButton("CloseButton", map));
            Set(map, "_secondClickButton", MapButton("SecondClickButton", map));
            // One image per part index from 0 to PartsCount − 1, all under the circle and named by
            // index: MapPart_0, MapPart_1 and so on.
            Set(map, "_partsPortal", Enumerable.Range(0, PartsCount).Select(i => Add<Image>("MapPart_" + i, circle)).ToArray());

            var disabler = Go("TutorialSceneCloudDisabler", ui.transform, false).AddComponent<TutorialSceneCloudDisabler>();
            // The button gives OnPointerClick null in place of event data, so the handler is
            // reached without a pointer event.
            disabler.gameObject.AddComponent<Button>().onClick.AddListener(() => disabler.OnPointerClick(null));
        }

        static GameObject MapButton(string name, TutorialSceneMapScreen map)
        {
            var go = Go(name, map.transform);
            go.AddComponent<Button>().onClick.AddListener(map.SecondClick);
            return go;
        }

        /// <summary>
        /// The tutorial location's background: the man, his cloud and voice, and the stages in order,
        /// each with its trigger and arrows; the portal hint shows from its stage on.
        /// </summary>
        static void TutorialScene(GameObject root)
        {
            var tutorial = root.AddComponent<TutorialSceneController>();
            var man = Go("TutorialMan", root.transform).transform;
            // The position is set before the stages are built because Stage copies it once. Each
            // cloudPosition is therefore (4, 1) + (1, 2) = (5, 3), and later moves of the man
            // don't shift it.
            man.position = new Vector3(4, 1);
            var sounder = man.gameObject.AddComponent<NPCSounder>();
            sounder.source = man.gameObject.AddComponent<AudioSource>();
            sounder.clips = new[] { Clip("man_voice", 1f) };
            tutorial.cloud = Go("TutorialSceneCloud", root.transform, false).AddComponent<TutorialSceneCloud>();
            tutorial.cloud.animation = tutorial.cloud.gameObject.AddComponent<Animation>();
            tutorial.cloud.renderer = tutorial.cloud.gameObject.AddComponent<SpriteRenderer>();
            tutorial.cloud.message = Add<Text>("CloudText", tutorial.cloud.transform).gameObject.AddComponent<LocalizedText>();

            // Stages are listed in play order. A null start text turns haveStartDialog off, as for
            // the portal stage, and a null end text leaves endTexts null, as for the third stage.
            tutorial.stages.Add(Stage(root, TutorialSceneTypes.FIRST_ITEM_MAN_DIALOG, "Tutorial.ManHello", "Tutorial.ManThanks", man, sounder));
            tutorial.stages.Add(Stage(root, TutorialSceneTypes.ONLY_SHOW_PORTAL, null, "Tutorial.PortalParts", man, sounder));
            tutorial.stages.Add(Stage(root, TutorialSceneTypes.SECOND_ITEM_MAN_DIALOG, "Tutorial.ManNewPlace", null, man, sounder));

            // Each dependent object is built inactive, given its type and flag, then activated, so
            // its component wakes with those fields already set.
            var hint = Go("PortalHint", root.transform, false);
            var depend = hint.AddComponent<TutorialSceneDependObject>();
            depend.type = TutorialSceneTypes.ONLY_SHOW_PORTAL;
            depend.EnableOnStart = true;
            hint.SetActive(true);
            var fence = Go("ManFence", root.transform, false);
            depend = fence.AddComponent<TutorialSceneDependObject>();
            depend.type = TutorialSceneTypes.FIRST_ITEM_MAN_DIALOG;
            depend.DisableIfFinished = true;
            fence.SetActive(true);
        }

        /// <summary>
        /// The trigger is named from the enum value, for example "Trigger_ONLY_SHOW_PORTAL", so
        /// each type used once gets one distinct trigger; its BoxCollider2D is added with no size
        /// set.
        /// </summary>
        static TutorialSceneStage Stage(GameObject root, TutorialSceneTypes type, string start, string end, Transform man, NPCSounder sounder)
        {
            var trigger = Go("Trigger_" + type, root.transform).AddComponent<TutorialSceneTrigger>();
            trigger.type = type;
            trigger.gameObject.AddComponent<BoxCollider2D>();
            return new TutorialSceneStage
            {
                type = type,
                haveStartDialog = start != null,
                startTexts = start,
                endTexts = end,
                DialogNPC = man,
                cloudPosition = man.position + new Vector3(1, 2),
                dialogSounder = sounder,
                arrow = Arrow("Arrow_" + type, trigger.transform),
                arrowSecondStage = Arrow("ArrowSecond_" + type, trigger.transform),
                arrowThirdStage = Arrow("ArrowThird_" + type, trigger.transform),
            };
        }

        /// <summary>
        /// Arrows start inactive and carry the blank "arrow" sprite. The GameObject is returned
        /// rather than the TutorialArrow, since the stage's arrow fields take GameObjects.
        /// </summary>
        static GameObject Arrow(string name, Transform parent)
        {
            var arrow = Go(name, parent, false).AddComponent<TutorialArrow>();
            arrow.image = arrow.gameObject.AddComponent<SpriteRenderer>();
            arrow.image.sprite = Blank("arrow");
            return arrow.gameObject;
        }
    }
}
