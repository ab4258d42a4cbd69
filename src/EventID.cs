/// <summary>
/// String keys for EventDispatcher; listeners and dispatchers must use these same constants.
/// </summary>
public class EventID {
    public const string Start    = "start";       // Начало игры
    public const string Win      = "win";         // Игрок выиграл
    public const string Lose     = "lose";        // Игрок проиграл
    public const string Progress = "progress";    // Обновление прогресса
    public const string SoundOn  = "soundOn";     // Включить звук
    public const string SoundOff = "soundOff";    // Выключить звук
    public const string TransitionStart = "transitionStart";
    public const string TransitionEnd   = "transitionEnd";
}
