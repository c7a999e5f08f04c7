// Spine animation names, used as AnimationName.x.ToString().
public enum AnimationName
{
    idle,
    idle1,
    eat,
    drink,
    move,
    moveSheared,
    run,
    trot,
    rest,
    rest1,
    sit,
    hang,
    hangSheared,
    angry,
    jump,
    bat,
    fly,
    peck
}
