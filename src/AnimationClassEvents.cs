// A screen's hook called at a point of its animation (after the reward count, between reward steps).
public delegate void AnimationClassEvents();
