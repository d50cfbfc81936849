-- prc_ptv_inv_repdevolucion (clsRepDevolucion): reporte de devoluciones al proveedor, las que registra
-- clsInventario.funUpdateDevolucion (ptv_transferencia en estado 3: TRI_ID_ORIGEN la bodega, TRI_ID_DESTINO el proveedor,
-- TRI_SEC_TRANSF la factura de compra, TRI_OBSERVACION el motivo, TRI_COSTO el costo).
-- Los ids que clsRepDevolucion no envia (0 en su llamador) llegan como NULL y no filtran; texto vacio tampoco.
--   SELECT PROVEEDOR: proveedores con devoluciones en la empresa.
--   SELECT PRODUCTO: tipos de producto (TPR_) de los productos de la marca i_intMarcaId cuya descripcion contiene
--     i_varProducto; su TPR_ID es el i_intProductoId del reporte.
--   SELECT REPORTE: devoluciones del proveedor, marca, tipo de producto, motivo y lote, con fecha entre i_varFechaInicio e
--     i_varFechaFin (texto aaaa-mm-dd, ambos incluidos). i_UsuarioLoguin es quien pide el reporte: no filtra.
DELIMITER //
CREATE PROCEDURE prc_ptv_inv_repdevolucion(
    IN s_varSentencia VARCHAR(50),
    IN i_UsuarioLoguin VARCHAR(50),
    IN i_intEmpresaId INT,
    IN i_intProveedorId INT,
    IN i_intMarcaId INT,
    IN i_intProductoId BIGINT,
    IN i_varMotivo VARCHAR(300),
    IN i_varLote VARCHAR(50),
    IN i_varFechaInicio VARCHAR(30),
    IN i_varFechaFin VARCHAR(30),
    IN i_varProducto VARCHAR(300))
BEGIN
    CASE
    WHEN s_varSentencia = 'SELECT PROVEEDOR' THEN
        SELECT DISTINCT t.PRV_ID AS TER_ID, t.PRV_RAZONSOCIAL AS TER_RAZONSOCIAL
        FROM ptv_transferencia r
        JOIN gen_proveedor t ON t.PRV_ID = r.TRI_ID_DESTINO
        WHERE r.TRI_ESTADO_TRANSFERENCIA = 3 AND r.TRI_EMP_ID = i_intEmpresaId
        ORDER BY TER_RAZONSOCIAL;
    WHEN s_varSentencia = 'SELECT PRODUCTO' THEN
        SELECT DISTINCT p.TPR_ID, p.TPR_DESCRIPCION
        FROM vw_producto p
        WHERE p.PRD_EMP_ID = i_intEmpresaId AND p.TPR_ID IS NOT NULL
          AND (IFNULL(i_intMarcaId, 0) = 0 OR p.MAR_ID = i_intMarcaId)
          AND IFNULL(p.PRD_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(i_varProducto, ''), '%')
        ORDER BY p.TPR_DESCRIPCION;
    WHEN s_varSentencia = 'SELECT REPORTE' THEN
        SELECT b.BOG_DESCRIPCION AS SUCURSAL, t.PRV_RAZONSOCIAL AS PROVEEDOR, p.MAR_DESCRIPCION AS MARCA, p.PRD_DESCRIPCION AS PRODUCTO,
               r.TRI_FECHA_CREA AS FECHA, r.TRI_CANTIDAD AS CANTIDAD, r.TRI_LOTE AS LOTE, r.TRI_OBSERVACION AS MOTIVO,
               r.TRI_ID AS DEVOLUCION, r.TRI_SEC_TRANSF AS FACTURA_COMPRA, r.TRI_COSTO AS COSTO_COMPRA
        FROM ptv_transferencia r
        JOIN ptv_producto_unidad u ON u.PRU_ID = r.TRI_PRU_ID
        JOIN vw_producto p ON p.PRD_ID = u.PRD_ID
        LEFT JOIN ptv_bodega b ON b.BOG_ID = r.TRI_ID_ORIGEN
        LEFT JOIN gen_proveedor t ON t.PRV_ID = r.TRI_ID_DESTINO
        WHERE r.TRI_ESTADO_TRANSFERENCIA = 3 AND r.TRI_EMP_ID = i_intEmpresaId
          AND (IFNULL(i_intProveedorId, 0) = 0 OR r.TRI_ID_DESTINO = i_intProveedorId)
          AND (IFNULL(i_intMarcaId, 0) = 0 OR p.MAR_ID = i_intMarcaId)
          AND (IFNULL(i_intProductoId, 0) = 0 OR p.TPR_ID = i_intProductoId)
          AND IFNULL(r.TRI_OBSERVACION, '') LIKE CONCAT('%', IFNULL(i_varMotivo, ''), '%')
          AND IFNULL(r.TRI_LOTE, '') LIKE CONCAT('%', IFNULL(i_varLote, ''), '%')
          AND DATE(r.TRI_FECHA_CREA) BETWEEN CAST(i_varFechaInicio AS DATE) AND CAST(i_varFechaFin AS DATE)
        ORDER BY r.TRI_FECHA_CREA, r.TRI_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_inv_repdevolucion', s_varSentencia);
    END CASE;
END //
DELIMITER ;
