// The laser canvas (CanvasLaser) of the room, and the scene "Laser": the room with it open.
// The level, in world units from the canvas at (200, 50) (away from the room and the other canvases). Each beam
// starts going right; "/" sends right to up, "\" right to down. A Vertical mirror is "/" at an even Look, a
// horizontal one "\". Colliders are 0.8 wide: a beam is cast from a mirror's centre + dir / 2.
//   Laser1 (0, 4), 30:  Base1 (6, 4) V, Look 2 "/" (wrong) -> Base2 (6, 0) H, 1 "/" -> Base3 (4, 0) V, 2 "/" -> Receptor
//   Laser3 (0, 2), 40:  Base4 (2, 2) H, Look 1 "/" (wrong) -> Prisma (2, -2) -> its second beam (1, -1) -> Receptor, 20
//   Laser2 (0, -6), 50: Base6 (2, -6), free: the crystal (H, Look 2 "\", wrong) goes there -> Base5 (2, -4) V, 2 "/" -> Receptor
//   Receptor (4, -4); Base7 (6, -6) free; PanelFiguras (9, 6) holds the crystal. 30 + 20 + 50 = 100.
using UnityEngine;
using UnityEngine.UI;

public static class LaserScene
{
    public static LaserManager Canvas()
    {
        // Built inactive, so nothing in it runs until the room opens it.
        var canvas = Make.Obj("CanvasLaser", active: false);
        canvas.transform.localPosition = new Vector3(200, 50, 0);
        var manager = Make.Add<LaserManager>(canvas);
        Make.Add<AudioSource>(canvas);
        Make.Add<LaserFondoSound>(canvas);
        var c = canvas.transform;

        // Powers 30, 50 and 40. The prism passes on 20 of Laser3's 40, so a solved board gives 30
        // + 20 + 50 = 100.
        manager.laserBeam1 = Beam("Laser1", c, 1, 0, 4, 30);
        manager.laserBeam2 = Beam("Laser2", c, 2, 0, -6, 50);
        manager.laserBeam3 = Beam("Laser3", c, 3, 0, 2, 40);

        // Bases first, each before its mirror: of two equal boxes the last created is hit
        var bases = Make.Obj("Bases", c).transform;
        // Each of these Bases holds a mirror, so it is created occupied (true).
        Mirror(Base("Base1", bases, 6, 4, true), "Espejo", true, 2);
        Mirror(Base("Base2", bases, 6, 0, true), "Espejo", false, 1);
        Mirror(Base("Base3", bases, 4, 0, true), "Espejo", true, 2);
        Mirror(Base("Base4", bases, 2, 2, true), "Espejo", false, 1);
        Mirror(Base("Base5", bases, 2, -4, true), "Espejo", true, 2);
        // These Bases have no mirror and are not occupied. They are the only free places for the
        // crystal, and Base6 is the one that solves Laser2.
        Base("Base6", bases, 2, -6, false);
        Base("Base7", bases, 6, -6, false);

        // The prism gets no box of its own. A beam hits it through the Triangulo child below,
        // which is tagged apart from the mirrors.
        var prisma = Make.Add<ReceptorLaser>("Prisma", c);
        prisma.transform.localPosition = new Vector3(2, -2, 0);
        prisma.prisma = true;
        Make.Add<AudioSource>(prisma.gameObject);
        Make.Add<Image>(prisma.gameObject).sprite = new Sprite("Prisma");
        var triangulo = Make.Obj("Triangulo", prisma.transform);
        triangulo.tag = "ReceptorTriangulo";
        Make.Add<BoxCollider2D>(triangulo).size = new Vector2(0.8f, 0.8f);

        // The crystal after every Base, so that on one it is hit, not the Base
        manager.PanelFiguras = Make.Obj("PanelFiguras", c).transform;
        manager.PanelFiguras.localPosition = new Vector3(9, 6, 0);
        // The crystal is not on a Base, so it stands at (9, 6) until DragCristal moves it.
        var cristal = Mirror(manager.PanelFiguras, "Cristal", false, 2);
        Make.Add<DragCristal>(cristal.gameObject);

        // Tagged apart from the mirrors' "Receptor", with the same 0.8 box.
        var power = manager.Power = Make.Add<PowerReceptor>("Receptor", c);
        power.tag = "ReceptorPower";
        power.transform.localPosition = new Vector3(4, -4, 0);
        Make.Add<BoxCollider2D>(power.gameObject).size = new Vector2(0.8f, 0.8f);
        Make.Add<AudioSource>(power.gameObject);
        Make.Add<AudioSource>("Incremento", power.transform);
        var bar = Make.Obj("PowerBar", c).transform;
        // Nine bar steps. Only step 0 shows at the start, to match the "0%" text.
        power.PowerBarArray = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            power.PowerBarArray[i] = Make.Add<Image>(i.ToString(), bar).gameObject;
            power.PowerBarArray[i].SetActive(i == 0);
        }
        power.PowerText = Make.Txt("PowerText", bar, "0%");

        Make.Btn("Rotate", c, manager.Rotate);
        Make.Btn("Back", c, manager.GoBack);
        Make.Btn("Close", c, manager.CloseLaserCanvas);
        return manager;
    }

    // A laser source and its ten beam segments (hidden until it runs).
    static LaserBeamScript Beam(string name, Transform parent, int id, float x, float y, int power)
    {
        var beam = Make.Add<LaserBeamScript>(name, parent);
        beam.transform.localPosition = new Vector3(x, y, 0);
        beam.LaserID = id;
        beam.Power = power;
        beam.Lasers = Make.Obj("Lasers", beam.transform).transform;
        for (int i = 0; i < 10; i++) Make.Add<Image>(i.ToString(), beam.Lasers, false);
        return beam;
    }

    /// <summary>
    /// A slot on the grid; ocupado says whether a mirror already stands on it.
    /// </summary>
    static Transform Base(string name, Transform parent, float x, float y, bool ocupado)
    {
        var b = Make.Add<Base>(name, parent);
        b.transform.localPosition = new Vector3(x, y, 0);
        b.ocupado = ocupado;
        Make.Add<BoxCollider2D>(b.gameObject).size = new Vector2(0.8f, 0.8f);
        return b.transform;
    }

    // A mirror (or the crystal) at its parent's place, tagged Receptor.
    static ReceptorLaser Mirror(Transform parent, string name, bool vertical, int look)
    {
        var m = Make.Add<ReceptorLaser>(name, parent);
        m.tag = "Receptor";
        m.Vertical = vertical;
        m.Look = look;
        m.Figura = new Sprite("Figura");
        m.FiguraSeleccionada = new Sprite("FiguraSeleccionada");
        // Half of 0.8 is 0.4, which is under the 0.5 a beam starts from the centre, so a mirror
        // never hits its own box. Slots 2 apart leave 1.2 between boxes.
        Make.Add<BoxCollider2D>(m.gameObject).size = new Vector2(0.8f, 0.8f);
        Make.Add<AudioSource>(m.gameObject);
        Make.Add<Image>(m.gameObject).sprite = m.Figura;
        return m;
    }
}
