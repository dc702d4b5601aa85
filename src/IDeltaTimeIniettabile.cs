/// <summary>
/// Si occupa dalla propria inizializzazione a essere updatata nel proprio ciclo di update
/// </summary>
public interface IDeltaTimeIniettabile
{
    /// <summary>
    /// Da la possibilità al iniettore di iniettare il deltaTime nella propria implementazione
    /// di <see cref="IDeltaTimeIniettabile"/>
    /// </summary>
    void IniettaDeltaTime(float deltaTime);
}
